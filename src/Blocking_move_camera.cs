/*
 * Stops the assigned camera from moving while the player is inside this trigger, and lets it move
 * again when the player leaves.
 */
using UnityEngine;

public class Blocking_move_camera : MonoBehaviour
{
    public Moving_Camera to_block;
   
    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Player")
            to_block.dont_move_camera();
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if(collision.tag ==  "Player")
            to_block.can_move_camera();
    }
}
