/*
 * Copies a value from the level controller onto this object's Slider every frame, then destroys
 * the object once the controller reports the game finished.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bar_info : MonoBehaviour
{
    public bool get_noise_info;
    private Slider slider;


    private Character character;
    private Level_Controller level_Controller;

    void Start()
    {
        slider = GetComponent<Slider>();
        character = GameObject.FindGameObjectsWithTag("Player")[0].GetComponent<Character>();
        level_Controller = GameObject.FindGameObjectsWithTag("Level_Controller")[0].GetComponent<Level_Controller>();

    }

    // Update is called once per frame
    void Update()
    {
        // get_noise_info picks which controller reading fills the bar.
        slider.value = level_Controller.get_info_slider(get_noise_info);
    }

    void LateUpdate()
    {
        if (level_Controller.game_finish)
            Destroy(gameObject);
    }
}
