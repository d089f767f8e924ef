using UnityEngine;

public class MusicController : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        // Adds an AudioListener to the main camera so the music can be heard.
        Camera.main.gameObject.AddComponent<AudioListener>();
        GetComponent<AudioSource>().Play();
        // Keeps the music playing across scene loads.
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
