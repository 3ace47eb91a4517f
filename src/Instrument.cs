using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An instrument the player plays with E while inside its trigger. Each correct key adds
/// speed_increase to percentage. Progress decays while the instrument is not played and stays
/// locked once it reaches 100.
/// </summary>
public class Instrument : MonoBehaviour
{
    public string name;
    // El porcentaje de aumento de la barra 
    public float percentage;
    public float speed_increase;
    public float speed_decrease;
    public bool complete; // Señala si se termino o no
    public bool active;
    public string name_animation_character; // El nombre de la animación para el personaje
    // Señala si esta cerca el player
    private bool player_nearly;

    private Character character;
    // Arreglo de imagenes para las teclas que se necesita presionar o pulsar
    public List<Sprite> images_key_to_press;
    // Los caracteres que actualmente se necesitan presionar
    public List<char> keys_to_press;
    /// <summary>
    /// Both indexes point into keys_to_press and images_key_to_press, so the two lists must match
    /// in order and length.
    /// </summary>
    private int to_press;
    private int next_to_press;

    // El volumen y la duración del sonido
    public float volumen_press;
    public float duration_press;

    private Sprite sprite_instrument;
    // Almancenamiento de los sprites de las teclas a presionar
    private SpriteRenderer sprite_to_press;
    private SpriteRenderer sprite_next_to_press;
    private SpriteRenderer next_text_to_press;
    private SpriteRenderer instrument_sprite_render;


    // El controlador de la scena
    private Level_Controller level_Controller;
    // El reproductor del instrumento
    private Object_music_player player;

    // Sprite de carga de barra de carga
    private Animator animator_correct;

    // El objeto de la barra de progreso y el texto para indicar como se enciende el instrumento
    public GameObject bar_instrument;
    public GameObject push_e;
    // Start is called before the first frame update
    void Start()
    {
        complete = false;
        active = false;
        player_nearly = false;

        // Start needs objects tagged Player, Key_to_press, Next_key_to_press, Next_text,
        // Level_Controller and Correct_effect. A missing tag throws on [0].
        character = GameObject.FindGameObjectsWithTag("Player")[0].GetComponent<Character>();
        // Se inicializa el arreglo de sprites de las teclas
        sprite_to_press = GameObject.FindGameObjectsWithTag("Key_to_press")[0].GetComponent<SpriteRenderer>();
        sprite_next_to_press = GameObject.FindGameObjectsWithTag("Next_key_to_press")[0].GetComponent<SpriteRenderer>();
        next_text_to_press = GameObject.FindGameObjectsWithTag("Next_text")[0].GetComponent<SpriteRenderer>();
        // Incializa el nivel
        level_Controller = GameObject.FindGameObjectsWithTag("Level_Controller")[0].GetComponent<Level_Controller>();
        animator_correct = GameObject.FindGameObjectsWithTag("Correct_effect")[0].GetComponent<Animator>();

        instrument_sprite_render = this.GetComponent<SpriteRenderer>();
        // The idle sprite is kept here because start_playing blanks the renderer and stop_playing
        // puts this sprite back.
        sprite_instrument = instrument_sprite_render.sprite;
        // Se inicializa el reproductor 
        player = this.GetComponent<Object_music_player>();
    }

    // En rango fijo analiza si se cumplen el desgaste del instrumento
    void FixedUpdate()
    {
        // Completion is checked per physics step, so percentage may pass 100 before it locks.
        // After that, neither decay nor input changes it.
        if (!complete)
        {
            // Complete indica que ha llegado a la cantida necesaria de tocadas, por lo tanto ya esta terminado
            if (percentage >= 100.0f)
            {
                complete = true;
                push_e.SetActive(false);
                // stop_playing only resets the character and the key display while player_nearly
                // is still true.
                stop_playing();
            }
            else
            {
                // Controla como disminuye el desgaste de manera fisica
                if (!active)
                {
                    // Decay applies only while the instrument is not being played, and it floors
                    // at 0. Example: 30 with speed_decrease 0.5 reaches 0 after 60 steps.
                    percentage -= speed_decrease;
                    if (percentage < 0.0f)
                        percentage = 0.0f;
                }

            }
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Si no esta completo, se realizan las verificación del input del teclado y de las barras
        if (!complete)
        {

            
            // Every unfinished instrument reads E. start_playing and stop_playing act only for the
            // one whose trigger the player is in.
            if (Input.GetKeyDown(KeyCode.E))
            {
                if (active)
                {
                    stop_playing();
                }
                else
                {
                    start_playing();
                }
            }

            // Si esta activo significa que esta siendo "tocado este instrumento"
            if (active)
            {
                // inputString holds the characters typed this frame. Only its first character,
                // lowercased, is compared, so keys_to_press must hold lowercase characters.
                check_pressed_key(Input.inputString.ToLower());
            }
        }

    }

    // Cuando el otro objeto entro en este collider
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Señala que el player esta cerca
        if (collision.tag == "Player" && !complete)
        {
            player_nearly = true;
            push_e.SetActive(true);
        }
    }

    // Cuando el otro objeto salio de este collider
    private void OnTriggerExit2D(Collider2D collision)
    {
        // Señala que el player no esta cerca
        if (collision.tag == "Player" && !complete)
        {
            player_nearly = false;
            push_e.SetActive(false);
        }
    }

    // Permite que se empieze a tocar
    private void start_playing()
    {
        // Si el player esta cerca
        if (player_nearly && !complete)
        {
            instrument_sprite_render.sprite = null;
            active = true;
            // Le envia que hace actualmente al personaje
            character.doing_something();
            character.trigger_animation(name_animation_character);


            // Escoge aleatoriamente la tecla a presiona y la siguiente por presionar
            to_press = Random.Range(0, keys_to_press.Count);
            // The int overload of Random.Range excludes the upper bound, so indexes run from 0 to
            // Count-1. An empty list yields 0, and the sprite lookup then throws.
            next_to_press = Random.Range(0, keys_to_press.Count);

            // Actualizar los dos sprites para que cambien a lo que se necesista presionar
            sprite_to_press.sprite = images_key_to_press[to_press];
            sprite_next_to_press.sprite = images_key_to_press[next_to_press];
            // Alpha 1 shows the "next" label. stop_playing sets alpha 0 to hide it.
            next_text_to_press.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);


            // Se encarga de mandar la barra de progreso a la interfaz y por lo tanto ocultar la que estaba acá
            bar_instrument.SetActive(false);
            // Función que se envia la información
            send_info_instrument_character();


            // Se desactiva el texto que indica que se puede usar
            if (!complete)
                push_e.SetActive(false);
        }
    }

    // Para parar el progeso del instrumento
    private void stop_playing()
    {
        // Si el player esta cerca
        if (player_nearly)
        {
            instrument_sprite_render.sprite = sprite_instrument;
            active = false;
            // Le envia que hace actualmente al personaje
            character.stop_something();
            character.trigger_animation("return_idle");


            // Actualizar los dos sprites para que cambien a lo que se necesista presionar
            sprite_to_press.sprite = null;
            sprite_next_to_press.sprite = null;
            next_text_to_press.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);


            // Desactivacion del player
            player.stop_music();

            // Se desactiva la barra de progreso que se envia a la interfaz para esconderla
            bar_instrument.SetActive(true);
            // Le envia que ya no hace eso
            done_info_instrument_character();


            // Se desactiva el texto que indica que se puede usar
            if (!complete)
                push_e.SetActive(true);
        }
    }

    // Revisa la tecla presionada para realizar análisis sobre esta
    private void check_pressed_key(string keys_pressed)
    {
        // An empty string means no character was typed this frame.
        if (keys_pressed != "")
            if (keys_pressed[0] == keys_to_press[to_press])
            {
                // A correct key also adds volumen_press to the noise level and duration_press both
                // to the calm-raising time and to this object's sound time.
                percentage += speed_increase;

                // The key that was shown as next becomes the current one, so the player always
                // sees one key ahead.
                to_press = next_to_press;
                next_to_press = Random.Range(0, keys_to_press.Count);

                // Cambia el sprite de las teclas
                sprite_to_press.sprite = images_key_to_press[to_press];
                sprite_next_to_press.sprite = images_key_to_press[next_to_press];

                // Reproduce la animación correcta
                animator_correct.SetTrigger("correct");

                // Se envia la acción correcta al jugador
                character.trigger_animation("correct_key");

                // Se agrega el ruido que emite
                level_Controller.add_noise(duration_press, volumen_press);
                // Reproduce el sonido del instrumento
                player.add_noise(duration_press);
            }
    }

    // Función que es publica para que le permita pasar la barra de tocada al personaje
    // Esta función da la función no la reevia
    // La envia al personaje para que muestre la barra de importancia
    public void send_info_instrument_character()
    {
        // GetComponent<Instrument>() returns this same component.
        character.activate_progress_bar(this.gameObject.GetComponent<Instrument>());
    }

    // Función en donde se indica que se termino el trabajo con el instrumento
    public void done_info_instrument_character()
    {
        character.desactivate_progress_bar();
    }
}
