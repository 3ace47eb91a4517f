/*
 * Hides the menu canvas, then starts loading the scene with the given name.
 */
using UnityEngine;

public class Main_menu : MonoBehaviour
{
    public GameObject canvas;
    public void load_scene(string name)
    {
        canvas.SetActive(false);
        Scene_Management._instance.start_change_scene(name);
    }
}
