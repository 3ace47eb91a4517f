using UnityEngine;

public class Exit : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Application.Quit has no effect in the editor, so Escape only closes a built player.
        if(Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();
    }
}
