using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the same proportional rescale as Auto_Scaler on the HUD parent, and also scales
/// this_camera's orthographic size.
/// </summary>
public class Auto_scaler_camera : MonoBehaviour
{
    public Camera this_camera;
    private float size_reference;
    private int with_reference = 1280;
    private int heigh_reference = 720; // Las resoluciones en las que se hicieron los diseños
    private float moving_y_reference; // Almacena un poco del movimiento en y que se pierde por el redondeo de la función
    private float moving_x_reference; // Almacena un poco del movimiento en x que se pierde por el redondeo de la función
    private float scale_x_reference; // La escala en relación con el ancho
    private float scale_y_reference; // La escala en relación con el alto


    private int actual_with; // Ancho actual de la pantalla
    private int actual_heigh; // Altura actual de la pantalla
    private float size_actual;
    private float scale_y_actual; // La escala actual en relación con el alto
    private float scale_x_actual; // La escala actual en relación con el ancho

    private Transform transform; // En donde se realizaran los cambios

    // Start is called before the first frame update
    void Start()
    {
        actual_with = with_reference;
        actual_heigh = heigh_reference;
        transform = GetComponent<Transform>();

        scale_x_reference = transform.localScale.x;
        scale_y_reference = transform.localScale.y;

        // this_camera must be assigned in the inspector before Start runs.
        size_reference = this_camera.orthographicSize;
        size_actual = size_reference;

        scale_x_actual = scale_x_reference;
        scale_y_actual = scale_y_reference;

        moving_y_reference = 0;
        moving_x_reference = 0;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (actual_with != Screen.width || actual_heigh != Screen.height)
        {
            float value = 1.0f;

            if(actual_with != Screen.width && actual_heigh != Screen.height)
            {
                // The camera size follows the height. Example: height 1080 with a reference y
                // scale of 1 gives 1080*1/720 = 1.5, so the size becomes 1.5 times its starting
                // value.
                value = rule_of_tree(heigh_reference, scale_y_reference, Screen.height);
            }
            else if(actual_with != Screen.width)
            {
                value = 1.0f;
            }
            else if(actual_heigh != Screen.height)
            {
                // El alto indica cual es el cambio
                value = rule_of_tree(heigh_reference, scale_y_reference, Screen.height);
            }

            float value_x = rule_of_tree(with_reference, scale_x_reference, Screen.width);
            float value_y = rule_of_tree(heigh_reference, scale_y_reference, Screen.height);

            changes_values(value_x, value_y, value);

        }
    }

    // Cambios de escala del objeto padre HUD
    private void change_scales(float x, float y)
    {
        transform.localScale += new Vector3(-scale_x_actual, -scale_y_actual, 0.0f);

        transform.localScale += new Vector3(x, y, 0.0f);
    }

    // Cambios de la escala en y
    private void relocate_y(float value)
    {
        float x = transform.localPosition.x, y = transform.localPosition.y, z = transform.localPosition.z;
        float reference_y_changes = y - moving_y_reference;


        transform.localPosition = new Vector3(x, (reference_y_changes * value) / scale_y_reference, z);

        moving_y_reference = ((reference_y_changes * value) / scale_y_reference) - reference_y_changes;


    }
    // Cambios de la escala en x
    private void relocate_x(float value)
    {
        float x = transform.localPosition.x, y = transform.localPosition.y, z = transform.localPosition.z;
        float reference_x_changes = x - moving_x_reference;


        transform.localPosition = new Vector3((reference_x_changes * value) / scale_x_reference, y, z);

        moving_x_reference = ((reference_x_changes * value) / scale_x_reference) - reference_x_changes;
    }

    /// <summary>
    /// The order matters. Scaling and relocating read scale_x_actual and scale_y_actual, which are
    /// only overwritten at the end of this method.
    /// </summary>
    private void changes_values(float x, float y, float value)
    {
        change_scales(x, y);
        relocate_y(y);
        relocate_x(x);

        // The size is always computed from size_reference, never from the current size, so
        // repeated resizes do not compound.
        this_camera.orthographicSize = size_reference * value;
        

        // Storing the new screen size stops LateUpdate from applying the same change again on the
        // next frame.
        actual_with = Screen.width;
        actual_heigh = Screen.height;
        scale_x_actual = x;
        scale_y_actual = y;
    }

    // Regla de tres para realizar los cambios
    public float rule_of_tree(float x, float y, float z)
    {
        return (z * y) / x;
    }
}
