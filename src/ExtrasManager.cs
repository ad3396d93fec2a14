/*
 * Drives a menu screen: Start loads saved data through the SaveLoad component on mainCamera and
 * fades the transition panel out over two seconds. Each navigation button plays the attached click
 * sound, stores a target scene name in loadSceneString, then starts a coroutine that fades the
 * panel back in before loading that scene. The sound button flips DataScript.data.soundOn, sets
 * the global listener volume to match and saves at once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ExtrasManager : MonoBehaviour
{
    public Camera mainCamera;
    SaveLoad saveLoad;
    public Image transitionPanel;

    /// <summary>
    /// Read only when LoadNextSceneCoroutine reaches its load step, so the last button tapped
    /// before then decides the scene.
    /// </summary>
    string loadSceneString = "MainMenu";

    // Start is called before the first frame update
    void Start()
    {
        saveLoad = mainCamera.GetComponent<SaveLoad>();
        saveLoad.Load();

        //transition panel and fade out
        transitionPanel.CrossFadeAlpha(0, 2.0f, false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void TapPlayButton()
    {
        gameObject.GetComponent<AudioSource>().Play();
        loadSceneString = "GameScene";
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevelButton()
    {
        gameObject.GetComponent<AudioSource>().Play();
        loadSceneString = "LevelMenu";
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapHomeButton()
    {
        gameObject.GetComponent<AudioSource>().Play();
        loadSceneString = "MainMenu";
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapMoreGamesButton()
    {
        gameObject.GetComponent<AudioSource>().Play();
        loadSceneString = "MoreGames";
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapGameInfoButton()
    {
        gameObject.GetComponent<AudioSource>().Play();
        loadSceneString = "GameInfo";
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void SelectRateGame()
    {
        gameObject.GetComponent<AudioSource>().Play();
        Application.OpenURL("http://itunes.apple.com/app/idYOUR_APP_ID");
    }

    public void SelectRateGameAndroid()
    {
        gameObject.GetComponent<AudioSource>().Play();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.alvafen.LayerUp");
    }

    public void TapSoundButton()
    {
        gameObject.GetComponent<AudioSource>().Play();
        // Unmuting always restores a volume of 0.5, not an earlier level; the flag is saved right
        // away so the choice survives a restart.
        if (DataScript.data.soundOn == true)
        {
            AudioListener.volume = 0;
            DataScript.data.soundOn = false;
            
            saveLoad = mainCamera.GetComponent<SaveLoad>();
            saveLoad.Save();
        }
        else
        {
            AudioListener.volume = 0.5f;
            DataScript.data.soundOn = true;

            saveLoad = mainCamera.GetComponent<SaveLoad>();
            saveLoad.Save();
        }
    }

    IEnumerator LoadNextSceneCoroutine()
    {
        // Alpha starts just above zero, then cross-fades to 1 over 0.25 s, the same as the wait
        // below, so the scene switches once the panel is opaque.
        transitionPanel.canvasRenderer.SetAlpha(0.01f);
        transitionPanel.CrossFadeAlpha(1.0f, 0.25f, false);
        yield return new WaitForSeconds(0.25f);
        SceneManager.LoadScene(loadSceneString);
    }
}
