/*
 * Blocks the player's movement toward one side while they touch this wall and re-enables it when
 * they separate, passing to_left as the side.
 */
using UnityEngine;

public class Wall : MonoBehaviour
{
    public bool to_left;
    
    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            collision.gameObject.GetComponent<Character>().block_move(to_left);
        }

    }

    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            collision.gameObject.GetComponent<Character>().enable_move(to_left);
        }
    }


}
