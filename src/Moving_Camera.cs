using UnityEngine;

/// <summary>
/// A trigger that pans the main camera for as long as the player stays inside it.
/// </summary>
public class Moving_Camera : MonoBehaviour
{
    public bool to_left;

    private bool can_move;

    private float speed = 1.5f;
    // Start is called before the first frame update
    void Start()
    {
        can_move = true;

        // The pan step is the player's speed_move plus 0.5, applied per physics step while the
        // player is inside. This replaces the 1.5 default.
        speed = GameObject.FindGameObjectsWithTag("Player")[0].GetComponent<Character>().speed_move + 0.5f;

    }

    // CUando detecta un objeto dentro del trigger
    private void OnTriggerStay2D(Collider2D collision)
    {
        // Solo si se trata del player
        if (collision.tag == "Player")
        {
            // can_move is toggled by dont_move_camera and can_move_camera.
            if(can_move)
            {
                if (to_left)
                {
                    // Mover la camera
                    Camera.main.transform.localPosition += new Vector3(speed * -1.0f, 0.0f, 0.0f);

                }
                else
                {
                    // Mover la camara
                    Camera.main.transform.localPosition += new Vector3(speed * 1.0f, 0.0f, 0.0f);
                }
            }

        }

    }

    // Imposibilita que se mueva la camara
    public void dont_move_camera()
    {
        can_move = false;
    }

    // Permite que se mueva la camara
    public void can_move_camera()
    {
        can_move = true;
    }
}
