/*
 * Stores a noise's volume and duration as public component fields.
 */
using UnityEngine;

public class Noise : MonoBehaviour
{
    public float noise_volume;
    public float duration;

    public Noise(float duration, float volumen)
    {
        noise_volume = volumen;
        this.duration = duration;
    }
}
