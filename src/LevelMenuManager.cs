/*
 * Drives a level-select menu: on entry it restores saved data, scrolls the level strip to the page
 * holding the last chosen level, and fades in from a transition panel. Each level handler records
 * the chosen level in DataScript.data, asks SaveLoad to save, sets the shared scene-name field and
 * plays a click sound. Every handler, including Home and Extras, then starts
 * LoadNextSceneCoroutine, which fades the panel back to opaque over 0.25 seconds and loads the
 * named scene. Start must run before any level handler, because it caches the SaveLoad reference
 * they all call, and the saved level decides the scroll position on the next visit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System;
/// <summary>
/// Unity component that sits on a GameObject which also needs an AudioSource, since every tap
/// handler fetches one with GetComponent and calls Play on it without a null check. All handlers
/// are public, take no arguments and return void, which is the shape a UI Button click event can
/// invoke.
/// </summary>
public class LevelMenuManager : MonoBehaviour
{
    /// <summary>
    /// Must carry a SaveLoad component, because Start looks it up on this camera's GameObject and
    /// calls Load on the result straight away.
    /// </summary>
    public Camera mainCamera;
    /// <summary>
    /// Cached once in Start and reused by every level handler for Save. A handler that ran before
    /// Start would find it still null.
    /// </summary>
    private SaveLoad saveLoad;

    /// <summary>
    /// Fades from its current alpha to transparent when the menu opens, then is brought back to
    /// opaque before each scene change. Its canvasRenderer alpha is what the code animates, not its
    /// colour.
    /// </summary>
    public Image transitionPanel;

    /// <summary>
    /// Inspector references for the two navigation buttons. The Home and Extras handlers do not
    /// touch them and load their scenes directly.
    /// </summary>
    public GameObject homeButton;
    public GameObject extrasButton;

    /// <summary>
    /// The scrolling strip of level buttons. Start sets its local x in steps of 600 units, one step
    /// for each pair of levels.
    /// </summary>
    public GameObject contentObject;

    /// <summary>
    /// Images for the Home and Extras buttons, assigned in the Inspector.
    /// </summary>
    public Image homeImage;
    public Image extrasImage;

    /// <summary>
    /// One button object for each of the 40 levels. The number in each name matches the level
    /// number that the matching TapLevel and TapImage handlers write to levelSelected.
    /// </summary>
    public GameObject level1Button;
    public GameObject level2Button;
    public GameObject level3Button;
    public GameObject level4Button;
    public GameObject level5Button;
    public GameObject level6Button;
    public GameObject level7Button;
    public GameObject level8Button;
    public GameObject level9Button;
    public GameObject level10Button;
    public GameObject level11Button;
    public GameObject level12Button;
    public GameObject level13Button;
    public GameObject level14Button;
    public GameObject level15Button;
    public GameObject level16Button;
    public GameObject level17Button;
    public GameObject level18Button;
    public GameObject level19Button;
    public GameObject level20Button;
    public GameObject level21Button;
    public GameObject level22Button;
    public GameObject level23Button;
    public GameObject level24Button;
    public GameObject level25Button;
    public GameObject level26Button;
    public GameObject level27Button;
    public GameObject level28Button;
    public GameObject level29Button;
    public GameObject level30Button;
    public GameObject level31Button;
    public GameObject level32Button;
    public GameObject level33Button;
    public GameObject level34Button;
    public GameObject level35Button;
    public GameObject level36Button;
    public GameObject level37Button;
    public GameObject level38Button;
    public GameObject level39Button;
    public GameObject level40Button;

    /// <summary>
    /// Image components of the 40 level buttons, numbered the same way as the button objects above.
    /// </summary>
    public Image level1ButtonImage;
    public Image level2ButtonImage;
    public Image level3ButtonImage;
    public Image level4ButtonImage;
    public Image level5ButtonImage;
    public Image level6ButtonImage;
    public Image level7ButtonImage;
    public Image level8ButtonImage;
    public Image level9ButtonImage;
    public Image level10ButtonImage;
    public Image level11ButtonImage;
    public Image level12ButtonImage;
    public Image level13ButtonImage;
    public Image level14ButtonImage;
    public Image level15ButtonImage;
    public Image level16ButtonImage;
    public Image level17ButtonImage;
    public Image level18ButtonImage;
    public Image level19ButtonImage;
    public Image level20ButtonImage;
    public Image level21ButtonImage;
    public Image level22ButtonImage;
    public Image level23ButtonImage;
    public Image level24ButtonImage;
    public Image level25ButtonImage;
    public Image level26ButtonImage;
    public Image level27ButtonImage;
    public Image level28ButtonImage;
    public Image level29ButtonImage;
    public Image level30ButtonImage;
    public Image level31ButtonImage;
    public Image level32ButtonImage;
    public Image level33ButtonImage;
    public Image level34ButtonImage;
    public Image level35ButtonImage;
    public Image level36ButtonImage;
    public Image level37ButtonImage;
    public Image level38ButtonImage;
    public Image level39ButtonImage;
    public Image level40ButtonImage;

    /// <summary>
    /// Label components of the 40 level buttons, one per level number.
    /// </summary>
    public Text level1ButtonText;
    public Text level2ButtonText;
    public Text level3ButtonText;
    public Text level4ButtonText;
    public Text level5ButtonText;
    public Text level6ButtonText;
    public Text level7ButtonText;
    public Text level8ButtonText;
    public Text level9ButtonText;
    public Text level10ButtonText;
    public Text level11ButtonText;
    public Text level12ButtonText;
    public Text level13ButtonText;
    public Text level14ButtonText;
    public Text level15ButtonText;
    public Text level16ButtonText;
    public Text level17ButtonText;
    public Text level18ButtonText;
    public Text level19ButtonText;
    public Text level20ButtonText;
    public Text level21ButtonText;
    public Text level22ButtonText;
    public Text level23ButtonText;
    public Text level24ButtonText;
    public Text level25ButtonText;
    public Text level26ButtonText;
    public Text level27ButtonText;
    public Text level28ButtonText;
    public Text level29ButtonText;
    public Text level30ButtonText;
    public Text level31ButtonText;
    public Text level32ButtonText;
    public Text level33ButtonText;
    public Text level34ButtonText;
    public Text level35ButtonText;
    public Text level36ButtonText;
    public Text level37ButtonText;
    public Text level38ButtonText;
    public Text level39ButtonText;
    public Text level40ButtonText;

    /// <summary>
    /// Lock overlay objects for levels 1 to 40, numbered to match the buttons.
    /// </summary>
    public GameObject lock1;
    public GameObject lock2;
    public GameObject lock3;
    public GameObject lock4;
    public GameObject lock5;
    public GameObject lock6;
    public GameObject lock7;
    public GameObject lock8;
    public GameObject lock9;
    public GameObject lock10;
    public GameObject lock11;
    public GameObject lock12;
    public GameObject lock13;
    public GameObject lock14;
    public GameObject lock15;
    public GameObject lock16;
    public GameObject lock17;
    public GameObject lock18;
    public GameObject lock19;
    public GameObject lock20;
    public GameObject lock21;
    public GameObject lock22;
    public GameObject lock23;
    public GameObject lock24;
    public GameObject lock25;
    public GameObject lock26;
    public GameObject lock27;
    public GameObject lock28;
    public GameObject lock29;
    public GameObject lock30;
    public GameObject lock31;
    public GameObject lock32;
    public GameObject lock33;
    public GameObject lock34;
    public GameObject lock35;
    public GameObject lock36;
    public GameObject lock37;
    public GameObject lock38;
    public GameObject lock39;
    public GameObject lock40;

    /// <summary>
    /// Image components of the 40 lock overlays, numbered like the lock objects.
    /// </summary>
    public Image lock1Image;
    public Image lock2Image;
    public Image lock3Image;
    public Image lock4Image;
    public Image lock5Image;
    public Image lock6Image;
    public Image lock7Image;
    public Image lock8Image;
    public Image lock9Image;
    public Image lock10Image;
    public Image lock11Image;
    public Image lock12Image;
    public Image lock13Image;
    public Image lock14Image;
    public Image lock15Image;
    public Image lock16Image;
    public Image lock17Image;
    public Image lock18Image;
    public Image lock19Image;
    public Image lock20Image;
    public Image lock21Image;
    public Image lock22Image;
    public Image lock23Image;
    public Image lock24Image;
    public Image lock25Image;
    public Image lock26Image;
    public Image lock27Image;
    public Image lock28Image;
    public Image lock29Image;
    public Image lock30Image;
    public Image lock31Image;
    public Image lock32Image;
    public Image lock33Image;
    public Image lock34Image;
    public Image lock35Image;
    public Image lock36Image;
    public Image lock37Image;
    public Image lock38Image;
    public Image lock39Image;
    public Image lock40Image;

    /// <summary>
    /// Scene name shared between the tap handlers and LoadNextSceneCoroutine. The handler writes it
    /// and the coroutine reads it only after its 0.25 second wait, so whatever value the field
    /// holds at that moment is the scene that loads. It starts as the main menu scene.
    /// </summary>
    String loadSceneString = "MainMenu";


    /// <summary>
    /// Runs once when the menu scene starts. It first loads saved data, then fades in, then
    /// positions the level strip from DataScript.data.levelSelected. Load has to come before the
    /// levelSelected checks below so that they see whatever state Load leaves behind.
    /// </summary>
    void Start()
    {
        // GetComponent returns null if the camera has no SaveLoad, and the Load call on the next
        // line would then throw.
        saveLoad = mainCamera.GetComponent<SaveLoad>();
        saveLoad.Load();


        // With ignoreTimeScale false, this two-second fade follows Time.timeScale, so a paused
        // time scale also holds the panel opaque.
        transitionPanel.CrossFadeAlpha(0f, 2.0f, false);

        // Set the position of the content
        if (DataScript.data.levelSelected == 3 || DataScript.data.levelSelected == 4)
        {
            // Levels are grouped in pairs and each pair moves the strip 600 units further left, so
            // the offset equals -600 times (level - 1) / 2 in integer division. For example, level
            // 3 gives -600 * 1 = -600 and level 4 gives -600 * 3 / 2 rounded down, which is also
            // -600.
            contentObject.transform.localPosition = new Vector3(-600f, 0f, 0f);
        }
        else if (DataScript.data.levelSelected == 5 || DataScript.data.levelSelected == 6)
        {
            // Levels 5 and 6 form the third pair, so (5 - 1) / 2 = 2 and the offset is -1200.
            contentObject.transform.localPosition = new Vector3(-1200f, 0f, 0f);
        }
        else if (DataScript.data.levelSelected == 7 || DataScript.data.levelSelected == 8)
        {
            contentObject.transform.localPosition = new Vector3(-1800f, 0f, 0f);
        }
        else if (DataScript.data.levelSelected == 9 || DataScript.data.levelSelected == 10)
        {
            // Example trace: after the player picks level 9, reopening the menu gives (9 - 1) / 2
            // = 4 steps, so x is -2400.
            contentObject.transform.localPosition = new Vector3(-2400f, 0f, 0f);
        }
        else if (DataScript.data.levelSelected == 11 || DataScript.data.levelSelected == 12)
        {
            contentObject.transform.localPosition = new Vector3(-3000f, 0f, 0f);
        }
        else if (DataScript.data.levelSelected == 13 || DataScript.data.levelSelected == 14)
        {
            contentObject.transform.localPosition = new Vector3(-3600f, 0f, 0f);
        }
        else if (DataScript.data.levelSelected == 15 || DataScript.data.levelSelected == 16)
        {
            contentObject.transform.localPosition = new Vector3(-4200f, 0f, 0f);
        }
        else if (DataScript.data.levelSelected == 17 || DataScript.data.levelSelected == 18)
        {
            contentObject.transform.localPosition = new Vector3(-4800f, 0f, 0f);
        }
        else if (DataScript.data.levelSelected == 19 || DataScript.data.levelSelected == 20)
        {
            contentObject.transform.localPosition = new Vector3(-5400f, 0f, 0f);
        }
        else if (DataScript.data.levelSelected == 21 || DataScript.data.levelSelected == 22)
        {
            // Levels 21 and 22 give (21 - 1) / 2 = 10 steps, which is -6000.
            contentObject.transform.localPosition = new Vector3(-6000f, 0f, 0f);
        }
        else if (DataScript.data.levelSelected == 23 || DataScript.data.levelSelected == 24)
        {
            contentObject.transform.localPosition = new Vector3(-6600f, 0f, 0f);
        }
        else if (DataScript.data.levelSelected == 25 || DataScript.data.levelSelected == 26)
        {
            contentObject.transform.localPosition = new Vector3(-7200f, 0f, 0f);
        }
        else if (DataScript.data.levelSelected == 27 || DataScript.data.levelSelected == 28)
        {
            contentObject.transform.localPosition = new Vector3(-7800f, 0f, 0f);
        }
        else if (DataScript.data.levelSelected == 29 || DataScript.data.levelSelected == 30)
        {
            contentObject.transform.localPosition = new Vector3(-8400f, 0f, 0f);
        }
        else if (DataScript.data.levelSelected == 31 || DataScript.data.levelSelected == 32)
        {
            contentObject.transform.localPosition = new Vector3(-9000f, 0f, 0f);
        }
        else if (DataScript.data.levelSelected == 33 || DataScript.data.levelSelected == 34)
        {
            contentObject.transform.localPosition = new Vector3(-9600f, 0f, 0f);
        }
        else if (DataScript.data.levelSelected == 35 || DataScript.data.levelSelected == 36)
        {
            contentObject.transform.localPosition = new Vector3(-10200f, 0f, 0f);
        }
        else if (DataScript.data.levelSelected == 37 || DataScript.data.levelSelected == 38)
        {
            contentObject.transform.localPosition = new Vector3(-10800f, 0f, 0f);
        }
        else if (DataScript.data.levelSelected == 39 || DataScript.data.levelSelected == 40)
        {
            // The last pair, levels 39 and 40, gives 19 steps. That is the furthest left the strip
            // is placed, at -11400.
            contentObject.transform.localPosition = new Vector3(-11400f, 0f, 0f);
        }
        else
        {
            // Every other value lands here and leaves the strip at its start: levels 1 and 2,
            // zero, negative numbers, and anything above 40.
            contentObject.transform.localPosition = new Vector3(0f, 0f, 0f);
        }

    }

    void Update()
    {

    }

    /// <summary>
    /// Returns to the main menu. Unlike the level handlers, it neither changes levelSelected nor
    /// saves, so the next visit to this menu scrolls to the same page as before.
    /// </summary>
    public void TapHomeButton()
    {
        // The field is set again here even though it starts as the main menu, because an earlier
        // tap in this scene may have changed it.
        loadSceneString = "MainMenu";
        // The click plays on this object's AudioSource. A single-mode scene load after the 0.25
        // second fade unloads this scene's objects, so a longer clip is cut off at that point.
        this.GetComponent<AudioSource>().Play();
        // Each tap starts its own coroutine. Because the scene name is read only when the wait
        // ends, a second tap within 0.25 seconds changes the scene that both coroutines then load.
        StartCoroutine(LoadNextSceneCoroutine());
    }

    /// <summary>
    /// Opens the extras menu, following the same path as the Home handler with a different scene
    /// name. levelSelected is left unchanged.
    /// </summary>
    public void TapExtrasButton()
    {
        loadSceneString = "ExtrasMenu";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    /// <summary>
    /// Opens image scene 1. Like every TapImage handler, it records the level, saves, then loads
    /// the scene, so the image handlers and the TapLevel handlers with the same number share a
    /// single levelSelected value.
    /// </summary>
    public void TapImage1Button()
    {
        // The level is written before Save is called, so the save runs with the new choice already
        // in DataScript.data. It is also what Start reads next time to place the strip: level 1
        // maps to x = 0.
        DataScript.data.levelSelected = 1;
        saveLoad.Save();
        // SceneManager.LoadScene looks this name up among the scenes in the build settings, so
        // every ImageScene and GameScene name used here must be added there.
        loadSceneString = "ImageScene1";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapImage2Button()
    {
        DataScript.data.levelSelected = 2;
        saveLoad.Save();
        loadSceneString = "ImageScene2";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapImage3Button()
    {
        DataScript.data.levelSelected = 3;
        saveLoad.Save();
        loadSceneString = "ImageScene3";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapImage4Button()
    {
        DataScript.data.levelSelected = 4;
        saveLoad.Save();
        loadSceneString = "ImageScene4";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapImage5Button()
    {
        DataScript.data.levelSelected = 5;
        saveLoad.Save();
        loadSceneString = "ImageScene5";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapImage6Button()
    {
        DataScript.data.levelSelected = 6;
        saveLoad.Save();
        loadSceneString = "ImageScene6";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapImage7Button()
    {
        DataScript.data.levelSelected = 7;
        saveLoad.Save();
        loadSceneString = "ImageScene7";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapImage8Button()
    {
        DataScript.data.levelSelected = 8;
        saveLoad.Save();
        loadSceneString = "ImageScene8";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    /// <summary>
    /// Opens image scene 9. Start maps level 9 to a strip offset of -2400 on the next visit.
    /// </summary>
    public void TapImage9Button()
    {
        DataScript.data.levelSelected = 9;
        saveLoad.Save();
        loadSceneString = "ImageScene9";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    /// <summary>
    /// Opens image scene 10. Level 10 shares a pair with level 9, so Start places the strip at the
    /// same -2400 for both.
    /// </summary>
    public void TapImage10Button()
    {
        DataScript.data.levelSelected = 10;
        saveLoad.Save();
        loadSceneString = "ImageScene10";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapImage11Button()
    {
        DataScript.data.levelSelected = 11;
        saveLoad.Save();
        loadSceneString = "ImageScene11";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapImage12Button()
    {
        DataScript.data.levelSelected = 12;
        saveLoad.Save();
        loadSceneString = "ImageScene12";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapImage13Button()
    {
        DataScript.data.levelSelected = 13;
        saveLoad.Save();
        loadSceneString = "ImageScene13";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapImage14Button()
    {
        DataScript.data.levelSelected = 14;
        saveLoad.Save();
        loadSceneString = "ImageScene14";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapImage15Button()
    {
        DataScript.data.levelSelected = 15;
        saveLoad.Save();
        loadSceneString = "ImageScene15";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapImage16Button()
    {
        DataScript.data.levelSelected = 16;
        saveLoad.Save();
        loadSceneString = "ImageScene16";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapImage17Button()
    {
        DataScript.data.levelSelected = 17;
        saveLoad.Save();
        loadSceneString = "ImageScene17";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapImage18Button()
    {
        DataScript.data.levelSelected = 18;
        saveLoad.Save();
        loadSceneString = "ImageScene18";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapImage19Button()
    {
        DataScript.data.levelSelected = 19;
        saveLoad.Save();
        loadSceneString = "ImageScene19";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapImage20Button()
    {
        DataScript.data.levelSelected = 20;
        saveLoad.Save();
        loadSceneString = "ImageScene20";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapImage21Button()
    {
        DataScript.data.levelSelected = 21;
        saveLoad.Save();
        loadSceneString = "ImageScene21";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapImage22Button()
    {
        DataScript.data.levelSelected = 22;
        saveLoad.Save();
        loadSceneString = "ImageScene22";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    /// <summary>
    /// Opens image scene 23. On return, Start computes (23 - 1) / 2 = 11 steps, so the strip sits
    /// at -6600.
    /// </summary>
    public void TapImage23Button()
    {
        DataScript.data.levelSelected = 23;
        saveLoad.Save();
        loadSceneString = "ImageScene23";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapImage24Button()
    {
        DataScript.data.levelSelected = 24;
        saveLoad.Save();
        loadSceneString = "ImageScene24";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapImage25Button()
    {
        DataScript.data.levelSelected = 25;
        saveLoad.Save();
        loadSceneString = "ImageScene25";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapImage26Button()
    {
        DataScript.data.levelSelected = 26;
        saveLoad.Save();
        loadSceneString = "ImageScene26";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapImage27Button()
    {
        DataScript.data.levelSelected = 27;
        saveLoad.Save();
        loadSceneString = "ImageScene27";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapImage28Button()
    {
        DataScript.data.levelSelected = 28;
        saveLoad.Save();
        loadSceneString = "ImageScene28";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapImage29Button()
    {
        DataScript.data.levelSelected = 29;
        saveLoad.Save();
        loadSceneString = "ImageScene29";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapImage30Button()
    {
        DataScript.data.levelSelected = 30;
        saveLoad.Save();
        loadSceneString = "ImageScene30";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapImage31Button()
    {
        DataScript.data.levelSelected = 31;
        saveLoad.Save();
        loadSceneString = "ImageScene31";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapImage32Button()
    {
        DataScript.data.levelSelected = 32;
        saveLoad.Save();
        loadSceneString = "ImageScene32";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapImage33Button()
    {
        DataScript.data.levelSelected = 33;
        saveLoad.Save();
        loadSceneString = "ImageScene33";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapImage34Button()
    {
        DataScript.data.levelSelected = 34;
        saveLoad.Save();
        loadSceneString = "ImageScene34";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapImage35Button()
    {
        DataScript.data.levelSelected = 35;
        saveLoad.Save();
        loadSceneString = "ImageScene35";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapImage36Button()
    {
        DataScript.data.levelSelected = 36;
        saveLoad.Save();
        loadSceneString = "ImageScene36";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapImage37Button()
    {
        DataScript.data.levelSelected = 37;
        saveLoad.Save();
        loadSceneString = "ImageScene37";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapImage38Button()
    {
        DataScript.data.levelSelected = 38;
        saveLoad.Save();
        loadSceneString = "ImageScene38";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapImage39Button()
    {
        DataScript.data.levelSelected = 39;
        saveLoad.Save();
        loadSceneString = "ImageScene39";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    /// <summary>
    /// Opens image scene 40, the highest level any handler sets. Start places it in the last pair,
    /// at -11400.
    /// </summary>
    public void TapImage40Button()
    {
        DataScript.data.levelSelected = 40;
        saveLoad.Save();
        loadSceneString = "ImageScene40";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    /// <summary>
    /// Starts game level 1. Every TapLevel handler repeats the same four steps as the image
    /// handlers but loads a GameScene instead of an ImageScene.
    /// </summary>
    public void TapLevel1Button()
    {
        // The same levelSelected field is shared with the TapImage handlers, so a later image tap
        // overwrites the value this handler sets.
        DataScript.data.levelSelected = 1;
        // Save is called on the reference cached in Start. A null reference exception here means
        // Start has not run or the camera has no SaveLoad.
        saveLoad.Save();
        // The scene name is built from the same number written to levelSelected. If a level is
        // renumbered, both values have to change together.
        loadSceneString = "GameScene1";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevel2Button()
    {
        DataScript.data.levelSelected = 2;
        saveLoad.Save();
        loadSceneString = "GameScene2";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevel3Button()
    {
        DataScript.data.levelSelected = 3;
        saveLoad.Save();
        loadSceneString = "GameScene3";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevel4Button()
    {
        DataScript.data.levelSelected = 4;
        saveLoad.Save();
        loadSceneString = "GameScene4";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevel5Button()
    {
        DataScript.data.levelSelected = 5;
        saveLoad.Save();
        loadSceneString = "GameScene5";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevel6Button()
    {
        DataScript.data.levelSelected = 6;
        saveLoad.Save();
        loadSceneString = "GameScene6";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevel7Button()
    {
        DataScript.data.levelSelected = 7;
        saveLoad.Save();
        loadSceneString = "GameScene7";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevel8Button()
    {
        DataScript.data.levelSelected = 8;
        saveLoad.Save();
        loadSceneString = "GameScene8";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevel9Button()
    {
        DataScript.data.levelSelected = 9;
        saveLoad.Save();
        loadSceneString = "GameScene9";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    /// <summary>
    /// Starts game level 10. When the menu is next shown, (10 - 1) / 2 = 4 steps places the strip
    /// at -2400.
    /// </summary>
    public void TapLevel10Button()
    {
        DataScript.data.levelSelected = 10;
        saveLoad.Save();
        loadSceneString = "GameScene10";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevel11Button()
    {
        DataScript.data.levelSelected = 11;
        saveLoad.Save();
        loadSceneString = "GameScene11";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevel12Button()
    {
        DataScript.data.levelSelected = 12;
        saveLoad.Save();
        loadSceneString = "GameScene12";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevel13Button()
    {
        DataScript.data.levelSelected = 13;
        saveLoad.Save();
        loadSceneString = "GameScene13";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevel14Button()
    {
        DataScript.data.levelSelected = 14;
        saveLoad.Save();
        loadSceneString = "GameScene14";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevel15Button()
    {
        DataScript.data.levelSelected = 15;
        saveLoad.Save();
        loadSceneString = "GameScene15";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevel16Button()
    {
        DataScript.data.levelSelected = 16;
        saveLoad.Save();
        loadSceneString = "GameScene16";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevel17Button()
    {
        DataScript.data.levelSelected = 17;
        saveLoad.Save();
        loadSceneString = "GameScene17";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevel18Button()
    {
        DataScript.data.levelSelected = 18;
        saveLoad.Save();
        loadSceneString = "GameScene18";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevel19Button()
    {
        DataScript.data.levelSelected = 19;
        saveLoad.Save();
        loadSceneString = "GameScene19";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevel20Button()
    {
        DataScript.data.levelSelected = 20;
        saveLoad.Save();
        loadSceneString = "GameScene20";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    /// <summary>
    /// Starts game level 21, which falls in the pair that Start maps to -6000.
    /// </summary>
    public void TapLevel21Button()
    {
        DataScript.data.levelSelected = 21;
        saveLoad.Save();
        loadSceneString = "GameScene21";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevel22Button()
    {
        DataScript.data.levelSelected = 22;
        saveLoad.Save();
        loadSceneString = "GameScene22";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevel23Button()
    {
        DataScript.data.levelSelected = 23;
        saveLoad.Save();
        loadSceneString = "GameScene23";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevel24Button()
    {
        DataScript.data.levelSelected = 24;
        saveLoad.Save();
        loadSceneString = "GameScene24";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevel25Button()
    {
        DataScript.data.levelSelected = 25;
        saveLoad.Save();
        loadSceneString = "GameScene25";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevel26Button()
    {
        DataScript.data.levelSelected = 26;
        saveLoad.Save();
        loadSceneString = "GameScene26";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevel27Button()
    {
        DataScript.data.levelSelected = 27;
        saveLoad.Save();
        loadSceneString = "GameScene27";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevel28Button()
    {
        DataScript.data.levelSelected = 28;
        saveLoad.Save();
        loadSceneString = "GameScene28";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevel29Button()
    {
        DataScript.data.levelSelected = 29;
        saveLoad.Save();
        loadSceneString = "GameScene29";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevel30Button()
    {
        DataScript.data.levelSelected = 30;
        saveLoad.Save();
        loadSceneString = "GameScene30";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevel31Button()
    {
        DataScript.data.levelSelected = 31;
        saveLoad.Save();
        loadSceneString = "GameScene31";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevel32Button()
    {
        DataScript.data.levelSelected = 32;
        saveLoad.Save();
        loadSceneString = "GameScene32";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevel33Button()
    {
        DataScript.data.levelSelected = 33;
        saveLoad.Save();
        loadSceneString = "GameScene33";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevel34Button()
    {
        DataScript.data.levelSelected = 34;
        saveLoad.Save();
        loadSceneString = "GameScene34";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevel35Button()
    {
        DataScript.data.levelSelected = 35;
        saveLoad.Save();
        loadSceneString = "GameScene35";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    /// <summary>
    /// Starts game level 36. It pairs with level 35, so the strip returns to -10200.
    /// </summary>
    public void TapLevel36Button()
    {
        DataScript.data.levelSelected = 36;
        saveLoad.Save();
        loadSceneString = "GameScene36";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevel37Button()
    {
        DataScript.data.levelSelected = 37;
        saveLoad.Save();
        loadSceneString = "GameScene37";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevel38Button()
    {
        DataScript.data.levelSelected = 38;
        saveLoad.Save();
        loadSceneString = "GameScene38";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapLevel39Button()
    {
        DataScript.data.levelSelected = 39;
        saveLoad.Save();
        loadSceneString = "GameScene39";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    /// <summary>
    /// Starts game level 40. Values above 40 are never written by this class, and Start would send
    /// any such value to x = 0.
    /// </summary>
    public void TapLevel40Button()
    {
        DataScript.data.levelSelected = 40;
        saveLoad.Save();
        loadSceneString = "GameScene40";
        this.GetComponent<AudioSource>().Play();
        StartCoroutine(LoadNextSceneCoroutine());
    }

    /// <summary>
    /// Shared tail of every tap handler: fades the transition panel in, waits for the fade to
    /// finish, then loads the scene named in loadSceneString. It runs as a coroutine on this
    /// component, so it stops early if the component's GameObject is disabled or destroyed before
    /// the load.
    /// </summary>
    IEnumerator LoadNextSceneCoroutine()
    {

        // Sets the alpha to near-transparent first, so the fade always starts from the same point
        // no matter how far the two-second entry fade has got. If a tap comes during that fade,
        // the panel jumps to almost clear before it darkens.
        transitionPanel.canvasRenderer.SetAlpha(0.01f);
        // Fades to fully opaque over 0.25 seconds on scaled time, the same length as the wait
        // below, so the screen is covered when the load happens.
        transitionPanel.CrossFadeAlpha(1f, 0.25f, false);

        // WaitForSeconds uses scaled time, so with Time.timeScale at zero neither the wait nor the
        // fade moves forward and the scene never loads.
        yield return new WaitForSeconds(0.25f);

        // Reads the shared field at this moment, not its value when the coroutine started. Loading
        // in the default single mode replaces the current scene, which is how this menu and its
        // objects go away.
        SceneManager.LoadScene(loadSceneString);

    }

}
