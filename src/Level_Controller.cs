using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the noise and calm levels and ends the game. It is lost when noise reaches 100 or calm
/// reaches 0, and won when every listed instrument is complete.
/// </summary>
public class Level_Controller : MonoBehaviour
{

    /// <summary>
    /// With an empty list the game is won on the first physics step unless noise or calm has
    /// already ended it.
    /// </summary>
    public List<Instrument> list_instrument;
    public Transform position_win;
    public Transform position_lose_noise;
    public Transform position_lose_peace;
    // Establece el nivel de los sliders para el tema de la estabilidad
    public float noisy_percentage;
    public float peace_percentage;
    // Establece la velocidad de cuando baja la estabilidad
    public float speed_peace_decrease;
    // Establece la velocidad de cuando sube
    public float speed_peace_increase;
    public float speed_noise_decrease;
    public float speed_duration_sound_decrease;
    public float duration_noise;

    public bool game_finish;
    // Empieza con 0 y a medida que pasa la cola va aumentando y disminuyendo
    // El tema de esta es evaluar continuamente si el ruido que se genera periodicamente afecta o no
    private Queue<Noise> noise_queue;
    // Start is called before the first frame update
    void Start()
    {
        duration_noise = 0.0f;
        noise_queue = new Queue<Noise>();

        game_finish = false;
    }

    // Bucle en tiempo fijo en donde se evalua los cambios de los sliders y si se da la condición de perdida
    void FixedUpdate()
    {
        // The noise loss is checked before the calm loss, and a win is checked only when neither
        // applies.
        bool win = true;

        // Siempre que sea l juego no haya terminado
        if (!game_finish)
        {
            // Ganar o Perder por nivel de estabilidad noise
            if (noisy_percentage >= 100.0f)
            {
                // Se acaba el juego y se pierde
                finish_game_lose_noise();
            }
            else if(peace_percentage <= 0.0f)
            {
                finish_game_lose_peace();
            }
            else
            {
                foreach (Instrument aux in list_instrument)
                {
                    if (!aux.complete)
                        win = false;
                }

                if (win)
                {
                    finish_game_win();
                }
            }
        }
    }

    // Ejecuta los cambios de los niveles de los sliders por cada frame
    void LateUpdate()
    {
        // Siempre y cuando el juego no haya terminado continua con estos cambios
        if (!game_finish)
        {
            // Calm rises only while duration_noise remains, and each frame uses up
            // speed_duration_sound_decrease of it. Once that time is gone, calm drops each frame
            // with no floor, and FixedUpdate ends the game at 0.
            if (duration_noise > 0.0f)
            {
                duration_noise -= speed_duration_sound_decrease;
                // Administra el cambio en el nivel de estabilidad y del sonido
                peace_percentage += speed_peace_increase;

                // Se esta subiendo hasta un limite del 100
                if (peace_percentage >= 100.0f)
                    peace_percentage = 100.0f;
            }
            else
            {
                duration_noise = 0.0f;
                // Example: with speed_peace_decrease 0.1, calm at 50 runs out after 500 frames of
                // silence.
                peace_percentage -= speed_peace_decrease;
            }

            // Noise can go below 0 by at most one step, and the next frame clamps it back to 0.
            if (noisy_percentage > 0.0f)
            {
                noisy_percentage -= speed_noise_decrease;
            }
            else
            {
                noisy_percentage = 0.0f;
            }
        }
    }

    // Al recibir una señal externa de un ruido lo añade a la lista por manejar en la cola
    public void add_noise(float duration, float volumen)
    {
        // Both values accumulate with no cap here. Two presses with duration 2 add 4 to
        // duration_noise.
        duration_noise += duration;

        noisy_percentage += volumen;
    }

    // Función que se le envia al jugador para que pueda actualizar el nivel de los sliders
    public float get_info_slider(bool condi)
    {
        // true returns the noise level, false returns the calm level.
        if (condi)
            return noisy_percentage;
        else
            return peace_percentage;
    }

    private void finish_game_win()
    {
        game_finish = true;
        // Moves the camera to the result view. An object tagged Button_Finish with a
        // Button_finish_game component must exist.
        Camera.main.transform.localPosition = position_win.position;
        GameObject.FindGameObjectsWithTag("Button_Finish")[0].GetComponent<Button_finish_game>().reveal_button();
    }

    private void finish_game_lose_noise()
    {
        game_finish = true;
        Camera.main.transform.localPosition = position_lose_noise.position;
        GameObject.FindGameObjectsWithTag("Button_Finish")[0].GetComponent<Button_finish_game>().reveal_button();
    }
    private void finish_game_lose_peace()
    {
        game_finish = true;
        Camera.main.transform.localPosition = position_lose_peace.position;
        GameObject.FindGameObjectsWithTag("Button_Finish")[0].GetComponent<Button_finish_game>().reveal_button();
    }
}
