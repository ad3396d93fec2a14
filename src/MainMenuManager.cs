/*
 * Runs the main menu scene. On the first showing in a run, the title and three button images fade
 * in from near-transparent over two seconds. On later showings only the transition panel fades
 * away. Either way, saved data is loaded through the SaveLoad on the main camera. Each tap handler
 * plays the click sound on this object, stores a scene name in loadSceneString and starts
 * LoadNextSceneCoroutine, which covers the screen with the panel over 0.25 seconds and then loads
 * the name the field holds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuManager : MonoBehaviour {

	public Camera mainCamera;
	public CanvasGroup canvasGroup;
	public GameObject layer0;
	public GameObject layer1;
	public Image transitionPanel;

    private Quaternion targetRotation = Quaternion.Euler(0, 0, 0);

    public Text titleImage;
    public Image galleryImage;
    public Image extrasImage;
    public Image playImage;
    /// <summary>
    /// Set by each tap handler and read only when the coroutine's wait ends.
    /// </summary>
    private string loadSceneString = "MainMenu";

    // Use this for initialization
    void Start () {
        // DataScript.introPlayed is static, so it outlives scene loads and the full fade-in runs
        // once per run.
        if(DataScript.introPlayed == false)
        {
            DataScript.introPlayed = true;
            // A zero duration hides the panel at once so it does not cover the title fade.
            transitionPanel.CrossFadeAlpha(0, 0f, false);

            titleImage.canvasRenderer.SetAlpha(0.01f);
            titleImage.CrossFadeAlpha(1, 2f, false);
            galleryImage.canvasRenderer.SetAlpha(0.01f);
            galleryImage.CrossFadeAlpha(1, 2f, false);
            extrasImage.canvasRenderer.SetAlpha(0.01f);
            extrasImage.CrossFadeAlpha(1, 2f, false);
            playImage.canvasRenderer.SetAlpha(0.01f);
            playImage.CrossFadeAlpha(1, 2f, false);
        }
        else
        {
            transitionPanel.CrossFadeAlpha(0, 1f, false);
        }

        // The saved level and sound setting are loaded before TapPlayButton and the music read them.
        mainCamera.GetComponent<SaveLoad>().Load();
	}
	
	// Update is called once per frame
	void Update () {
      
	}

    public void TapPlayButton()
    {
        GetComponent<AudioSource>().Play();
        // Level 1 goes to GameScene1 and level 2 to GameScene2; any other value, such as 5, opens
        // LevelMenu.
        if(DataScript.data.levelSelected == 1)
        {
            loadSceneString = "GameScene1";
        }
        else if(DataScript.data.levelSelected == 2)
        {
            loadSceneString = "GameScene2";
        }
        else
        {
            loadSceneString = "LevelMenu";
        }
        StartCoroutine(LoadNextSceneCoroutine()); 
    }

    public void TapLevelButton()
    {
        GetComponent<AudioSource>().Play();
        loadSceneString = "LevelMenu";
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapExtrasButton()
    {
        GetComponent<AudioSource>().Play();
        loadSceneString = "ExtrasMenu";
        StartCoroutine(LoadNextSceneCoroutine());
    }

    // FADES OUT TRANSITION PANEL BEFORE SWITCHING SCENES
    IEnumerator LoadNextSceneCoroutine()
    {
        transitionPanel.canvasRenderer.SetAlpha(0.01f);
        transitionPanel.CrossFadeAlpha(1, 0.25f, false);
        yield return new WaitForSeconds(0.25f);
        SceneManager.LoadScene(loadSceneString);
    }

}
