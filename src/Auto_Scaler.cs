using UnityEngine;

/// <summary>
/// Rescales and repositions this object in proportion to the screen size. 1280x720 is the size at
/// which its starting scale and position apply.
/// </summary>
public class Auto_Scaler : MonoBehaviour
{
    private int with_reference = 1280;

    private int heigh_reference = 720;
    private float scale_x_reference; // La escala en relación con el ancho
    private float scale_y_reference; // La escala en relación con el alto
    private float moving_y_reference; // Almacena un poco del movimiento en y que se pierde por el redondeo de la función
    private float moving_x_reference; // Almacena un poco del movimiento en x que se pierde por el redondeo de la función

    // Variables para la comparación con el actual
    private int actual_with; // Ancho actual de la pantalla
    private int actual_heigh; // Altura actual de la pantalla
    private float scale_x_actual; // La escala actual en relación con el ancho
    private float scale_y_actual; // La escala actual en relación con el alto

    private Transform transform; // En donde se realizaran los cambios

    // Start is called before the first frame update
    void Start()
    {
        // Starting from the reference size means a first frame at any other resolution counts as a
        // change, so the object is rescaled on that frame.
        actual_with = with_reference;
        actual_heigh = heigh_reference;
        transform = GetComponent<Transform>();

        scale_x_reference = transform.localScale.x;
        scale_y_reference = transform.localScale.y;

        scale_x_actual = scale_x_reference;
        scale_y_actual = scale_y_reference;

        moving_y_reference = 0;
        moving_x_reference = 0;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if(actual_with != Screen.width || actual_heigh != Screen.height)
        {
            // Example: a width of 1920 with a starting x scale of 2 gives 1920*2/1280 = 3.
            float value_x = rule_of_tree(with_reference, scale_x_reference, Screen.width);
            float value_y = rule_of_tree(heigh_reference, scale_y_reference, Screen.height);


            change_scales(value_x, value_y);
            relocate_y(value_y);
            relocate_x(value_x);

            scale_x_actual = value_x;
            scale_y_actual = value_y;

            actual_with = Screen.width;
            actual_heigh = Screen.height;

        }
    }
    private void change_scales(float x, float y)
    {
        // Removes the previously applied scale and adds the new one. Any offset added to
        // localScale by other code in between is kept.
        transform.localScale += new Vector3(-scale_x_actual, -scale_y_actual, 0.0f);

        transform.localScale += new Vector3(x, y, 0.0f);
    }
    private void relocate_y(float value)
    {
        float x = transform.localPosition.x, y = transform.localPosition.y, z = transform.localPosition.z;
        // moving_y_reference is how far the last rescale moved the object. Subtracting it recovers
        // the unscaled position before scaling again.
        float reference_y_changes = y - moving_y_reference;


        transform.localPosition = new Vector3(x, (reference_y_changes * value) / scale_y_reference, z);

        // Example: y = 1 at height 1080 becomes 1.5 and stores 0.5. Back at 720 it becomes 1.5 -
        // 0.5 = 1 again and stores 0.
        moving_y_reference = ((reference_y_changes * value) / scale_y_reference) - reference_y_changes;


    }
    private void relocate_x(float value)
    {
        float x = transform.localPosition.x, y = transform.localPosition.y, z = transform.localPosition.z;
        float reference_x_changes = x - moving_x_reference;


        transform.localPosition = new Vector3((reference_x_changes * value) / scale_x_reference, y, z);

        moving_x_reference = ((reference_x_changes * value) / scale_x_reference) - reference_x_changes;



    }

    /// <summary>
    /// Rule of three, z*y/x. x must not be zero.
    /// </summary>
    public float rule_of_tree(float x, float y, float z)
    {
        return (z * y) / x;
    }
}
