/*
 * Destroys its own object in the first LateUpdate after the level controller reports the game
 * finished.
 */
using UnityEngine;

public class Icon : MonoBehaviour
{
    private Level_Controller level_Controller;
    void Start()
    {
        level_Controller = GameObject.FindGameObjectsWithTag("Level_Controller")[0].GetComponent<Level_Controller>();
    }


    void LateUpdate()
    {
        if (level_Controller.game_finish)
            Destroy(gameObject);
    }
}
