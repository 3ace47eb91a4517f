using UnityEngine;

/// <summary>
/// Wraps the object's AudioSource. are_pause decides whether playback resumes from the pause point
/// or restarts.
/// </summary>
public class Object_music_player : MonoBehaviour
{
    // Establece si el que lo controla es el instrumento o no
    public bool subject_to_instrument;
    public float duration;

    // Establece cuantas veces el ruido causado sera mayor
    public int multipli_duration;

    private bool are_pause;
    // Manejador de audio del objeto
    private AudioSource player;

    // El controlador del nivel
    private Level_Controller level;

    // Start is called before the first frame update
    void Start()
    {
        player = GetComponent<AudioSource>();
        level = GameObject.FindGameObjectsWithTag("Level_Controller")[0].GetComponent<Level_Controller>();
        are_pause = false;
    }
    // Es para actualizar el valor
    void FixedUpdate()
    {
        // Controla al objeto si su objeto se encuentra de manera externa
        if (subject_to_instrument)
        {
            // Only when subject_to_instrument is set does the sound pause once the time added by
            // add_noise runs out.
            if(duration <= 0.0f)
            {
                duration = 0.0f;
                player.Pause();
            }
            else
            {
                // Inside FixedUpdate, Time.deltaTime is the fixed step length.
                duration -= Time.deltaTime;
            }
        }
    }

    // Actualizar las destrucciones
    void LateUpdate()
    {
        if (level.game_finish)
        {
            // Destroying the object when the game finishes also stops its sound.
            Destroy(this.gameObject);
        }
    }
    // Es para agregar la duración
    public void add_noise(float duration)
    {
        // Playback starts only if the time had run out. Otherwise the time is just extended: 0.3
        // left plus 0.5 gives 0.8.
        if(this.duration <= 0.0f)
        {
            if (!are_pause)
                player.Play();
            else
                player.UnPause();
            this.duration += duration;
        }
        else
            this.duration += duration;

    }
    // El objeto se esta reproduciendo ahora
    public void play_music()
    {
        if (!are_pause)
            player.Play();
        else
            player.UnPause();
    }
    // Para la reproducción
    public void pause_music()
    {
        player.Pause();
        are_pause = true;
    }
    // Para la reproducción
    public void stop_music()
    {
        player.Stop();
        // Clearing are_pause makes the next play_music start from the beginning.
        are_pause = false;
    }
}
