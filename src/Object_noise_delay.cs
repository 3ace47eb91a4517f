using UnityEngine;

/// <summary>
/// An object that starts sounding after a random delay. Attending it with E stops the sound and
/// keeps the player busy for a random time.
/// </summary>
public class Object_noise_delay : MonoBehaviour
{

    // El tiempo para peronode tarado en el proceso de no aburrirse mucho, en este hace la función de dejar derrotar el minigame del personaje que se aburre enseguida
    public float min_time_object;
    public float max_time_object;
    public float rest_time;
    public float speed_reduce_time;

    // Los dos tiempos base para llevar el control para iniciar
    public float min_next_object;
    public float max_next_object;
    public float rest_next_time;
    public float speed_reduce_next_time;

    public bool active;
    // Señala si esta cerca el player
    public bool player_nearly;
    public bool are_playing_music;

    // Siempre empieza por este, mientras hace el otro y frena el aburrimiento
    public float volumen_noise;
    public float duration_noise;
    public string name_animation_character; // El nombre de la animación para el personaje

    private Character character;
    private Animator animations;

    private Level_Controller level_Controller;
    private Object_music_player player;

    // Objeto empieza a sonar
    public GameObject push_e;
    public GameObject alert;

    // Start is called before the first frame update
    void Start()
    {
        active = false;
        player_nearly = false;
        are_playing_music = false;


        // The first delay falls between min_next_object and max_next_object and counts down by
        // speed_reduce_next_time per physics step.
        rest_next_time = Random.Range(min_next_object, max_next_object);

        character = GameObject.FindGameObjectsWithTag("Player")[0].GetComponent<Character>();
        level_Controller = GameObject.FindGameObjectsWithTag("Level_Controller")[0].GetComponent<Level_Controller>();
        animations = GetComponent<Animator>();
        player = this.GetComponent<Object_music_player>();
    }

    // Frame por colision
    void FixedUpdate()
    {
        // Si esta activado empieza a hacer el proceso de fillup de la barra correspondiente
        if (active)
        {
            // While the object is being attended, rest_time counts down per physics step, and
            // reaching 0 releases the player.
            rest_time -= speed_reduce_time;

            if(rest_time <= 0.0f)
            {
                // complete_object only acts while player_nearly is true. Otherwise active stays
                // true and this call repeats every step.
                complete_object();
            }
        }
        else
        {
            // Actualiza el tiempo para dar inicio otra vez
            if (rest_next_time > 0.0f)
            {
                // This countdown runs only while the object is not attended. After it hits 0 it
                // stays there until complete_object draws a new delay, so the object does not
                // sound again before it has been attended.
                rest_next_time -= speed_reduce_next_time;

                if (rest_next_time <= 0.0f)
                {
                    start_music();
                }
            }

        }

    }

    void Update()
    {
        // Revisa si se oprime para iniciar lo necesitado
        if (Input.GetKeyDown(KeyCode.E) && player_nearly)
        {
            // E only starts the attention. The attention ends on its own timer, never on a second
            // E.
            if(!active)
            {
                attend_object();
            }
        }
    }

    // Actualiza el ruido por frame
    void LateUpdate()
    {
        // Siempre se mantendra en el espacio de ruido
        if(are_playing_music)
            level_Controller.add_noise(duration_noise, volumen_noise);
    }

    // Función para iniciar el sonido
    void start_music()
    {
        player.play_music();
        are_playing_music = true;
        // Hace que se muestre el animato de que empieza a sonar
        alert.SetActive(true);
        // The prompt is shown at once if the player is already inside, because OnTriggerEnter2D
        // only shows it while the object is sounding.
        if(player_nearly)
            push_e.SetActive(true);
    }

    // Función para iniciar la atención al objeto
    void attend_object()
    {
        // Solo si el personaje esta cerca
        if (player_nearly && are_playing_music)
        {
            // Reached only when the object is sounding, so E on a silent object does nothing.
            player.stop_music();
            character.trigger_animation(name_animation_character);
            animations.SetTrigger("Start");
            // No puede hacer la acción de encender cuando esta ya no suena
            push_e.SetActive(false);
            // Bloquea el movimiento del personaje
            character.doing_something();
            active = true;
            // Ya no suena y se esconde la alerta del mensaje
            are_playing_music = false;
            // A new attention time is drawn each time.
            rest_time = Random.Range(min_time_object, max_time_object);
            alert.SetActive(false);
        }
    }

    // Función para completar el objeto y dejarlo en espera del siguiente suceso
    void complete_object()
    {
        // Solo si el personaje esta cerca
        if (player_nearly)
        {
            animations.SetTrigger("End");
            character.trigger_animation("return_idle");
            // Libera el movimiento del personaje
            character.stop_something();
            active = false;

            // Reinicia el contador
            rest_next_time = Random.Range(min_next_object, max_next_object);
        }
    }

    // Detecta cuando algo entra en su trigger
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Si es el player se habilita el texto para que pueda realizar la acción
        // El objeto no se implica en nada, es para que el personaje lo elimine
        if (collision.tag == "Player")
        {
            player_nearly = true;
            // The E prompt appears only while the object is sounding.
            if(are_playing_music)
                push_e.SetActive(true);
        }
    }

    // Cuando el otro objeto salio de este collider
    private void OnTriggerExit2D(Collider2D collision)
    {
        // Al detectar que es el player oculta el texto de la acción
        // El objeto no se implica en nada
        if (collision.tag == "Player")
        {
            player_nearly = false;
            push_e.SetActive(false);
        }
    }
}
