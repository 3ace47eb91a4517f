using UnityEngine;

/// <summary>
/// A household object that starts sounding after a random delay. It adds noise every frame until
/// the player, standing in its trigger, silences it with E.
/// </summary>
public class Object_noise_continue : MonoBehaviour
{
    // Los dos tiempos base para llevar el control para iniciar
    public float min_next_play;
    public float max_next_play;
    public float rest_next_time;
    public float speed_reduce_next_time;

    public bool active;
    // Señala si esta cerca el player
    public bool player_nearly;
    public bool are_playing_music;


    public float volumen_noise;
    public float duration_noise;

    private Character character;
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

        // The first delay falls between min_next_play and max_next_play and counts down by
        // speed_reduce_next_time per physics step.
        rest_next_time = Random.Range(min_next_play, max_next_play);

        character = GameObject.FindGameObjectsWithTag("Player")[0].GetComponent<Character>();
        level_Controller = GameObject.FindGameObjectsWithTag("Level_Controller")[0].GetComponent<Level_Controller>();
        player = this.GetComponent<Object_music_player>();
    }

    // Actualiza por tiempos fijos
    void FixedUpdate()
    {
        // Actualiza el tiempo para dar inicio otra vez
        if (rest_next_time > 0.0f & !are_playing_music)
        {
            // The countdown pauses while the object is sounding. Once it reaches 0 it stays there
            // until the player silences the object, which draws a new delay.
            rest_next_time -= speed_reduce_next_time;

            if(rest_next_time <= 0.0f)
            {
                start_music();
            }
        }
    }

    // Actualiza los inputs
    void Update()
    {
        // Revisa si se oprime para iniciar o terminar lo necesitado
        if (Input.GetKeyDown(KeyCode.E) && player_nearly)
        {
            // E toggles the object: it silences a sounding object and starts a silent one.
            if (are_playing_music)
            {
                player.stop_music();
                are_playing_music = false;
                // Silencing hides the alert, and the new delay below restarts the countdown.
                alert.SetActive(false);
                // Iguala el tiempo para que reinicie
                rest_next_time = Random.Range(min_next_play, max_next_play);
            }
            else
            {
                player.play_music();
                are_playing_music = true;
                alert.SetActive(true);
            }
        }
    }

    // Actualiza el ruido por frame
    void LateUpdate()
    {
        if (are_playing_music)
        {
            // Noise is added every frame while sounding. Example: volumen_noise 0.2 at 60 frames
            // per second adds 12 noise per second before decay.
            level_Controller.add_noise(duration_noise, volumen_noise);
        }
           
    }

    // Función para iniciar el sonido
    void start_music()
    {
        player.play_music();
        are_playing_music = true;
        alert.SetActive(true);
    }

    // Detecta cuando algo entra en su trigger
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Si es el player se habilita el texto para que pueda realizar la acción
        // El objeto no se implica en nada, es para que el personaje lo elimine
        if (collision.tag == "Player")
        {
            player_nearly = true;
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
