using UnityEngine;

/// <summary>
/// The player walks left or right with A/D or the arrow keys unless busy, and hosts the progress
/// bar of the instrument being played.
/// </summary>
public class Character : MonoBehaviour
{

    public float speed_move;

    // Establece el tiempo minimo y maximo en el que el perso se le baja la estabilidad
    public float min_time_lost;
    public float max_time_lost;
    public float rest_time_lost;
    // Establece la velocidad con la que baja el tiempo
    public float speed_reduce_lost;

    public float hungry;
    // Establece la velocidad con la que baja el tiempo
    public float speed_hungry_reduce;
    // Establece el punto a mover al llegar al puntos intergrar
    public Transform position_kitchen;


    public float bathroom;
    // Establece la velocidad con la que baja el tiempo
    public float speed_bathroom_reduce;
    // Establece el punto a mover al llegar al puntos intergrar
    public Transform position_bathroom;

    public GameObject progress_bar_instrument;

    private Transform transform;
    // La variable que establece la orientación del personaje
    private SpriteRenderer render;
    // La varible que modifica la animaciones
    private Animator animation;
    // Señala si el personaje esta haciendo algo
    private bool doing_stuff;
    // Señala si esta cerca algun instrumento
    private bool nearly_instrument;
    // Senala si esta cerca de hacer algo de satisfacer las otras necesidades
    private bool nearly_other_stuff;

    // Controlan si tiene bloqueado su posibilidad de movarse en alguna direción
    private bool blocked_left;
    private bool blocked_right;

    // El controlador de la scena
    private Level_Controller level_Controller;
    // Start is called before the first frame update
    void Start()
    {
        doing_stuff = false;

        blocked_left = false;
        blocked_right = false;
        transform = GetComponent<Transform>();
        render = GetComponent<SpriteRenderer>();
        animation = GetComponent<Animator>();

        // Es para esconder la flecha de next
        GameObject.FindGameObjectsWithTag("Next_text")[0].GetComponent<SpriteRenderer>().color = new Color(0.0f, 0.0f, 0.0f, 0.0f);

        // Start needs objects tagged Next_text and Level_Controller. Indexing [0] throws if either
        // tag has no object.
        level_Controller = GameObject.FindGameObjectsWithTag("Level_Controller")[0].GetComponent<Level_Controller>();

        progress_bar_instrument.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Si no esta haciendo nada permite el movimiento
        if (!doing_stuff)
        {
            moving();
        }
        else
        {

        }

    }

    // Función que revisa el movimiento para el personaje
    void moving()
    {
        int horizontal_axis = 0;
        // Left wins when both directions are held. Right is only checked when left is not pressed
        // or is blocked.
        if ((Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow)) && !blocked_left)
        {
            // flipX is false while moving left, so the unflipped sprite is the one facing left.
            render.flipX = false;
            horizontal_axis = -1;
            animation.SetBool("moving", true);

        }
        else
        {   
            if ((Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow)) && !blocked_right)
            {
                render.flipX = true;
                horizontal_axis = 1;
                animation.SetBool("moving", true);
            }
            else
            {
                horizontal_axis = 0;
                animation.SetBool("moving", false);
            }
        }


        // speed_move is a distance per frame, not per second.
        transform.localPosition += new Vector3(horizontal_axis * speed_move, 0.0f, 0.0f);
    }


    // Función para cuando empieza a hacer el instrumento
    public void doing_something()
    {
        // While doing_stuff is true, Update skips moving(), so the player cannot walk while
        // playing or attending an object.
        doing_stuff = true;
    }

    // Función para cuando deja de hacer el instrumento
    public void stop_something()
    {
        doing_stuff = false;
    }

    // Función en la que recibe la direccion de donde se bloqueara el movimiento
    public void block_move(bool direction)
    {
        if (direction) // true izquierda
        {
            blocked_left = true;
        }
        else // false derecha
        {
            blocked_right = true;

        }
    }

    // Función en la que recibe la direccion de donde se desbloqueara el movimiento
    public void enable_move(bool direction)
    {
        if (direction) // true izquierda
        {
            blocked_left = false;
        }
        else // false derecha
        {
            blocked_right = false;

        }
    }
    // Activa una animación de trigger con el nombre que reciba
    public void trigger_animation(string name)
    {
        animation.SetTrigger(name);
    }
    // Función para mostrar la barra de progreso
    public void activate_progress_bar(Instrument element)
    {
        // The instrument is assigned before activation so the bar reads this instrument on its
        // first Update.
        progress_bar_instrument.GetComponent<Bar_instrument>().instrument = element;
        progress_bar_instrument.SetActive(true);
    }

    // Función para cuando no se muestra la barra de progreso
    public void desactivate_progress_bar()
    {
        progress_bar_instrument.SetActive(false);
    }

}
