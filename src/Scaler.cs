/*
 * Sets a fullscreen resolution from paired width and height lists; the index must be valid in
 * both.
 */
using System.Collections.Generic;
using UnityEngine;
public class Scaler : MonoBehaviour
{
    public List<int> list_with;
    public List<int> list_heigh;

    public void change_screen_size_indexchange (int index)
    {
        Screen.SetResolution(list_with[index], list_heigh[index],true);
        Debug.Log(Screen.width + "x" + Screen.height);
    }

}
