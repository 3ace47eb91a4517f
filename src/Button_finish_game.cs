/*
 * Reveals a hidden button; finishing starts loading the main menu scene, then destroys this
 * object.
 */
using UnityEngine;

public class Button_finish_game : MonoBehaviour
{
    public GameObject button;
    public void reveal_button()
    {
        button.SetActive(true);
    }

    public void finish_game()
    {
        
        Scene_Management._instance.start_change_scene("Main menu");
        Destroy(gameObject);
    }
}
