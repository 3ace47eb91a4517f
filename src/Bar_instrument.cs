using UnityEngine;

/// <summary>
/// Stretches the fill along x to match the instrument's percentage. The reference object's x scale
/// counts as full width.
/// </summary>
public class Bar_instrument : MonoBehaviour
{
    public Transform reference;
    public Instrument instrument;
    public Transform fill;

    private float scale_x_reference; // La escala en relación con el ancho
    private float moving_y_reference; // Almacena un poco del movimiento en y que se pierde por el redondeo de la función
    private float scale_x_actual; // La escala actual en relación con el ancho


    private bool complete;
    // Start is called before the first frame update
    void Start()
    {
        scale_x_reference = reference.localScale.x;
        scale_x_actual = fill.localScale.x;

        complete = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!complete)
        {
            // Example: percentage 50 with a reference scale of 4 gives 50*4/100 = 2.
            float value_x = rule_of_tree(100, scale_x_reference, instrument.percentage);
            fill.localScale += new Vector3(-scale_x_actual, 0.0f, 0.0f);

            fill.localScale += new Vector3(value_x, 0.0f, 0.0f);

            scale_x_actual = value_x;
        }
    }

    // Revisa si ya se debe de terminar
    private void LateUpdate()
    {
        // Once the instrument is complete, the fill stops updating and keeps its last width.
        if (!complete)
            complete = instrument.complete;
    }

    // Calcula los cambios de escala
    public float rule_of_tree(float x, float y, float z)
    {
        return (z * y) / x;
    }
}
