using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A persistent singleton that switches scenes behind a loading camera. It holds activation of the
/// new scene until a counter reaches time_dead.
/// </summary>
public class Scene_Management : MonoBehaviour
{
    [SerializeField]
    private GameObject loading_camera;
    public int time_dead;
    public int speed_time_dead;
    public int actual_speed;
    private string name_scene_to_go;

    // Es para permitir que se llame de cualquier parte
    public static Scene_Management _instance
    {
        get;
        private set;
    }

    private void Awake()
    {
        // Para evitar que no se destruya en cada cambio de escena
        if (_instance == null)
        {
            // The first instance survives scene loads and later copies destroy themselves, so the
            // first instance's inspector values are the ones used.
            _instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
            Destroy(this.gameObject);
    }

    void LateUpdate()
    {
    }

    // Change the scene, with a loading camera while the new scene loads
    public void start_change_scene(string scene_to_go)
    {
        name_scene_to_go = scene_to_go;

        // Desactive main camera
        GameObject[] cameras = GameObject.FindGameObjectsWithTag("MainCamera");

        // Every MainCamera-tagged object is turned off so that only loading_camera renders.
        foreach (GameObject auxi in cameras)
            auxi.SetActive(false);

        loading_camera.SetActive(true);
        StartCoroutine(LoadAsynchronously());
    }

    /// <summary>
    /// While activation is held, the operation's progress stops at 0.9 and isDone stays false, so
    /// the loop keeps running until the counter allows activation.
    /// </summary>
    IEnumerator LoadAsynchronously()
    {
        // Create a operation, that indicates when the scene is already load
        AsyncOperation operation = SceneManager.LoadSceneAsync(name_scene_to_go);

        // The counter rises by speed_time_dead per frame. With time_dead 100 and speed 5, the old
        // scene stays for at least 20 frames. If speed_time_dead is 0 and time_dead is above 0,
        // the scene never activates.
        actual_speed = 0;

        // No allows for the change until the wait is over
        operation.allowSceneActivation = false;

        // While no complete
        while(!operation.isDone)
        {
            // Get the progress of the async
            float progress = Mathf.Clamp01(operation.progress / 0.9f);

            // Indicates when get to a condition
            if(actual_speed >= time_dead){
                // Allows swap scene
                operation.allowSceneActivation = true;
            }
            else
                actual_speed += speed_time_dead;


            // Up a frame
            yield return null;
        }

        // The new scene is active and its own camera renders
        loading_camera.SetActive(false);
    }
}
