/*
 * Keeps a single music object alive across scene loads and sets the overall volume from the saved
 * sound setting. Awake stores the first instance in the static slot and destroys the game object
 * of any later copy. Start sets the music source to 0.15, and sets the AudioListener master volume
 * to 0.5 when sound is on and to 0 otherwise.
 */
using UnityEngine;

public class MusicManagerScript : MonoBehaviour {

    public AudioSource musicAudio;

    private static MusicManagerScript _instance;
    public static MusicManagerScript instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<MusicManagerScript>();
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            if (this != _instance)
            {
                Destroy(this.gameObject);
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        musicAudio.volume = 0.15f;
        if (DataScript.data.soundOn == true)
        {
            AudioListener.volume = 0.5f;
        }
        else
        {
            AudioListener.volume = 0f;
        }
    }

    public void Play()
    {
    }
}
