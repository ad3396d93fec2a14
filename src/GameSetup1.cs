/*
 * Runs a puzzle level's opening animation and the exits from the level. Start briefly makes the
 * camera orthographic to pin the left and right borders to the screen edges, loads saved data,
 * then picks layer targets by DataScript.data.levelSelected and starts RotatePuzzles. That
 * coroutine slides layer0 and then layer1 into place, fades both planes, turns the layers together
 * and returns layer0 to the origin before setting gameStarted. The home and forward buttons use a
 * fade-then-load coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameSetup1 : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to be enabled; later instances leave it pointing at the first.
    /// </summary>
    public static GameSetup1 GS1;
    public Camera mainCamera;
    SaveLoad saveLoad;

    /// <summary>
    /// Becomes true only at the end of RotatePuzzles; levels with no case in Start never run it, so
    /// it stays false.
    /// </summary>
    public bool gameStarted;
    public GameObject layer0;
    public GameObject layer1;
    public GameObject plane0;
    public GameObject plane1;
    public GameObject baseLayerText;
    public GameObject layer1Text;

    //game won stuff!
    public bool gameWinColorStart;
    public bool winColorStart;
    public Image transitionPanel;

    //boarder stuff!
    public GameObject borderRight;
    public GameObject borderLeft;

    /// <summary>
    /// Identity, so layer0 ends upright while layer1 keeps its level-specific angle.
    /// </summary>
    Quaternion targetRotation = Quaternion.Euler(0, 0, 0);
    string loadSceneString = "MainMenu";

    private void OnEnable()
    {
        if (GS1 == null)
        {
            GS1 = this;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // Screen corners are converted while orthographic; with a perspective camera and z of 0
        // every screen point maps to the camera position.
        mainCamera.orthographic = true;
        //For the boarders
        Vector3 leftHandBorder = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
        Vector3 rightHandBorder = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));

        // Only x comes from the corners, bottom-left for the left border and top-right for the
        // right; each border keeps its y.
        borderRight.transform.position = new Vector3(rightHandBorder.x, borderRight.transform.position.y, 0);
        borderLeft.transform.position = new Vector3(leftHandBorder.x, borderLeft.transform.position.y, 0);

        mainCamera.orthographic = false;

        //transition panel and fade out
        transitionPanel.CrossFadeAlpha(0, 2.0f, false);

        saveLoad = mainCamera.GetComponent<SaveLoad>();
        saveLoad.Load();

        gameWinColorStart = false;
        winColorStart = false;

        //start animation here!

        if (DataScript.data.levelSelected == 3)
        {
            // Arguments are layer0's target x and y, layer1's target x and y, and layer1's final z
            // angle; level 3 sends layer0 to (2, -1.25), layer1 to (-2, 1) and turns layer1 to
            // -120 degrees.
            StartCoroutine(RotatePuzzles(2f, -1.25f, -2.0f, 1.0f, -120f));
        }
        if (DataScript.data.levelSelected == 4)
        {
            StartCoroutine(RotatePuzzles(0f, -1.0f, 3.0f, 0.5f, 95f));
        }
        if (DataScript.data.levelSelected == 5)
        {
            StartCoroutine(RotatePuzzles(3.0f, -1.5f, -2.2f, 0.5f, -150f));
        }
        if (DataScript.data.levelSelected == 6)
        {
            StartCoroutine(RotatePuzzles(0.6f, -1.5f, -1f, 1.0f, 66f));
        }
        if (DataScript.data.levelSelected == 7)
        {
            StartCoroutine(RotatePuzzles(2.2f, -1.5f, -1f, 0.6f, 160f));
        }
        if (DataScript.data.levelSelected == 8)
        {
            StartCoroutine(RotatePuzzles(-1.8f, -2.0f, 1.8f, 2.0f, -100f));
        }
        if (DataScript.data.levelSelected == 9)
        {
            StartCoroutine(RotatePuzzles(-2.0f, -1.8f, 2.0f, 1.8f, 85f));
        }
        if (DataScript.data.levelSelected == 10)
        {
            StartCoroutine(RotatePuzzles(1.2f, -1.7f, -1.2f, 1.25f, 145f));
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Each phase lerps from the value captured at its start, adding deltaTime times its rate to
    /// progress; at rate 0.75 a phase lasts about 1.33 s. The loop stops once progress passes 1,
    /// possibly short of the target, so each phase then snaps to its exact end value.
    /// </summary>
    IEnumerator RotatePuzzles(float x0, float y0, float x1, float y1, float rz1)
    {
        baseLayerText.SetActive(true);
        float progress;
        float TimeScale = 0.75f;
        Vector3 InitialPosition;
        progress = 0f;
        InitialPosition = layer0.transform.position;
        Vector3 targetPosition = new Vector3(x0, y0, 0);

        while (progress <= 1f)
        {
            layer0.transform.position = Vector3.Lerp(InitialPosition, targetPosition, progress);
            progress += Time.deltaTime * TimeScale;
            yield return null;
        }

        //sets the position incase it has been floated!
        layer0.transform.position = targetPosition;

        // Runs only after layer0's loop has exited, so the two slides happen one after the other.
        layer1Text.SetActive(true);
        //puzzle1 stuff
        float progress1;
        float TimeScale1 = 0.75f;
        Vector3 InitialPosition1;
        progress1 = 0f;
        InitialPosition1 = layer1.transform.position;
        Vector3 targetPosition1 = new Vector3(x1, y1, 0);

        while (progress1 <= 1f)
        {
            layer1.transform.position = Vector3.Lerp(InitialPosition1, targetPosition1, progress1);
            progress1 += Time.deltaTime * TimeScale1;
            yield return null;
        }

        //sets the position incase it has been floated!
        layer1.transform.position = targetPosition1;
        yield return new WaitForSeconds(0.25f);

        // The fades are not awaited and run alongside the rotation; each sets alpha to 0.2 and
        // lowers it by 0.25 per second, reaching zero after about 0.8 s.
        StartCoroutine(FadePlaneOut(plane0));
        StartCoroutine(FadePlaneOut(plane1));
        baseLayerText.SetActive(false);
        layer1Text.SetActive(false);

        float progressRotate;
        float TimeScaleRotate = 0.75f;
        progressRotate = 0f;
        Quaternion initialRotation = layer0.transform.rotation;
        Quaternion initialRotation1 = layer1.transform.rotation;
        Quaternion targetRotation1 = Quaternion.Euler(0, 0, rz1);

        while (progressRotate <= 1f)
        {
            layer0.transform.rotation = Quaternion.Slerp(initialRotation, targetRotation, progressRotate);
            layer1.transform.rotation = Quaternion.Slerp(initialRotation1, targetRotation1, progressRotate);
            progressRotate += Time.deltaTime * TimeScaleRotate;
            yield return null;
        }

        //sets the rotation!
        layer0.transform.rotation = targetRotation;
        layer1.transform.rotation = targetRotation1;

        // Last phase at rate 1, about one second: layer0 returns to the world origin while layer1
        // stays put.
        float progress2;
        float TimeScale2 = 1f;
        Vector3 InitialPosition2;
        progress2 = 0f;
        InitialPosition2 = layer0.transform.position;
        Vector3 targetPosition2 = new Vector3(0, 0, 0);

        while (progress2 <= 1f)
        {
            layer0.transform.position = Vector3.Lerp(InitialPosition2, targetPosition2, progress2);
            progress2 += Time.deltaTime * TimeScale2;
            yield return null;
        }

        //sets the position incase it has been floated!
        layer0.transform.position = targetPosition2;

        //starts rotation of puzzles!!!
        gameStarted = true;
    }

    /// <summary>
    /// A second tap during the fade starts another coroutine; both load whichever scene name was
    /// set last.
    /// </summary>
    public void TapHomeButton()
    {
        gameObject.GetComponent<AudioSource>().Play();
        loadSceneString = "MainMenu";
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapForwardButton()
    {
        gameObject.GetComponent<AudioSource>().Play();
        loadSceneString = "LevelMenu";
        StartCoroutine(LoadNextSceneCoroutine());
    }

    IEnumerator LoadNextSceneCoroutine()
    {
        transitionPanel.canvasRenderer.SetAlpha(0.01f);
        transitionPanel.CrossFadeAlpha(1.0f, 0.25f, false);
        yield return new WaitForSeconds(0.25f);
        SceneManager.LoadScene(loadSceneString);
    }

    /// <summary>
    /// Changes the renderer's own material instance; the loop ends once alpha reaches zero, and the
    /// plane stays active.
    /// </summary>
    IEnumerator FadePlaneOut(GameObject plane)
    {
        MeshRenderer puzzleMesh = plane.GetComponent<MeshRenderer>();
        Color color = puzzleMesh.material.color;
        color.a = 0.2f;
        puzzleMesh.material.color = color;
        while (color.a > 0)
        {
            color.a -= (0.25f * Time.deltaTime);
            puzzleMesh.material.color = color;
            yield return null;
        }
    }
}
