/*
 * Runs a menu scene of links to other apps. Three handlers move to another scene: each plays the
 * click sound on this object, writes a scene name to loadSceneString and starts
 * LoadNextSceneCoroutine. That coroutine covers the screen with the transition panel over 0.25
 * seconds and then loads the stored name. The Select handlers play the same click and open an
 * external store page without leaving the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MoreGamesManager : MonoBehaviour {

    public Camera mainCamera;
    public CanvasGroup canvasGroup;
    public Image transitionPanel;

    /// <summary>
    /// Overwritten by each navigation handler before the coroutine reads it at the end of its 0.25
    /// second wait.
    /// </summary>
    private string loadSceneString = "MainMenu";

    // Use this for initialization
    void Start()
    {
        // Fades the transition panel to transparent over two seconds as the scene opens.
        transitionPanel.CrossFadeAlpha(0, 2f, false);

    }

    // Update is called once per frame
    void Update()
    {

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

    public void TapHomeButton()
    {
        GetComponent<AudioSource>().Play();
        loadSceneString = "MainMenu";
        StartCoroutine(LoadNextSceneCoroutine());
    }

    /// <summary>
    /// The handlers ending in iOS, and SelectIfElse, open an App Store page by numeric app id;
    /// those ending in Android open a Google Play page by package name.
    /// </summary>
    public void SelectAnamorphiOS()
    {
        GetComponent<AudioSource>().Play();
        // Application.OpenURL hands the address to the platform; this scene keeps running and no
        // scene change happens.
        Application.OpenURL("http://itunes.apple.com/app/id1315469453");
    }

    public void SelectAnamorphAndroid()
    {
        GetComponent<AudioSource>().Play();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.alvafen.Anamorph");
    }

    public void SelectPhiloStoneiOS()
    {
        GetComponent<AudioSource>().Play();
        Application.OpenURL("http://itunes.apple.com/app/id1259320600");
    }

    public void SelectPhiloStoneAndroid()
    {
        GetComponent<AudioSource>().Play();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.alvafen.PhilosophersStone");
    }

    public void SelectMeldingiOS()
    {
        GetComponent<AudioSource>().Play();
        Application.OpenURL("http://itunes.apple.com/app/id1194660517");
    }

    public void SelectMeldingAndroid()
    {
        GetComponent<AudioSource>().Play();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.alvafen.TheMelding");
    }

    public void SelectBtBiOS()
    {
        GetComponent<AudioSource>().Play();
        Application.OpenURL("http://itunes.apple.com/app/id1099480355");
    }

    public void SelectBtBAndroid()
    {
        GetComponent<AudioSource>().Play();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.alvafen.BalanceTheBeam");
    }

    public void SelectFLiOS()
    {
        GetComponent<AudioSource>().Play();
        Application.OpenURL("http://itunes.apple.com/app/id985007786");
    }

    public void SelectBBiOS()
    {
        GetComponent<AudioSource>().Play();
        Application.OpenURL("http://itunes.apple.com/app/id986938085");
    }

    public void SelectEGiOS()
    {
        GetComponent<AudioSource>().Play();
        Application.OpenURL("http://itunes.apple.com/app/id806855401");
    }

    public void SelectAXiOS()
    {
        GetComponent<AudioSource>().Play();
        Application.OpenURL("http://itunes.apple.com/app/id880826263");
    }
    public void SelectIfElse()
    {
        GetComponent<AudioSource>().Play();
        Application.OpenURL("http://itunes.apple.com/app/id1441672426");
    }
    public void SelectIfElseAndroid()
    {
        GetComponent<AudioSource>().Play();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.alvafen.IfElse");
    }



    // FADES OUT TRANSITION PANEL BEFORE SWITCHING SCENES
    IEnumerator LoadNextSceneCoroutine()
    {
        // Alpha is forced to 0.01 first, so the cross-fade runs from nearly clear to opaque
        // whatever the panel showed before.
        transitionPanel.canvasRenderer.SetAlpha(0.01f);
        transitionPanel.CrossFadeAlpha(1, 0.25f, false);
        yield return new WaitForSeconds(0.25f);
        SceneManager.LoadScene(loadSceneString);
    }

}
