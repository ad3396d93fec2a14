/*
 * Drives the four-layer levels 21 to 30 with the same flow as GameSetup2. It pins the borders to
 * the screen edges, fades in, loads saved data and plays a per-level opening animation.
 * RotatePuzzles moves four layers into place one after another, fades four planes, turns all
 * layers at once and returns the base layer to the origin before setting gameStarted. Both button
 * handlers store a scene name and share one fade-out coroutine that loads it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameSetup3 : MonoBehaviour
{
    /// <summary>
    /// Static handle to the first instance enabled; a later instance's OnEnable leaves it
    /// unchanged.
    /// </summary>
    public static GameSetup3 GS3;
    public Camera mainCamera;
    private SaveLoad saveLoad;
    public bool gameStarted;

    public GameObject layer0;
    public GameObject layer1;
    public GameObject layer2;
    public GameObject layer3;
    public GameObject plane0;
    public GameObject plane1;
    public GameObject plane2;
    public GameObject plane3;
    public GameObject baseLayerText;
    public GameObject layer1Text;
    public GameObject layer2Text;
    public GameObject layer3Text;
    public bool gameWinColorStart, winColorStart;
    public Image transitionPanel;
    public GameObject borderRight;
    public GameObject borderLeft;

    /// <summary>
    /// Used as layer0's rotation target. Being the identity, it leaves the base layer unrotated
    /// after the turn, while layers 1 to 3 get per-level angles.
    /// </summary>
    Quaternion targetRotation = Quaternion.Euler(0f, 0f, 0f);
    /// <summary>
    /// Set by TapHomeButton or TapForwardButton just before LoadNextSceneCoroutine reads it.
    /// </summary>
    string loadSceneString = "MainMenu";

    private void OnEnable()
    {
        if (GS3 == null)
        {
            GS3 = this;
        }
    }

    void Start()
    {
        // ScreenToWorldPoint at depth 0 on a perspective camera gives the camera position, so the
        // camera is orthographic only while the edges are read. The corners come from Camera.main,
        // which must be mainCamera for this switch to matter.
        mainCamera.orthographic = true;
        Vector3 LowerLeftCameraCorner = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
        Vector3 UpperRightCameraCorner = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
        // Each border keeps its own y and is moved only in x, onto the matching screen edge, with
        // z set to 0.
        borderRight.transform.position = new Vector3(UpperRightCameraCorner.x, borderRight.transform.position.y, 0);
        borderLeft.transform.position = new Vector3(LowerLeftCameraCorner.x, borderLeft.transform.position.y, 0);
        mainCamera.orthographic = false;

        // Reveals the level by fading the panel out over 2 seconds of scaled time.
        transitionPanel.CrossFadeAlpha(0f, 2f, false);
        saveLoad = mainCamera.GetComponent<SaveLoad>();
        saveLoad.Load();
        gameWinColorStart = false;
        winColorStart = false;

        //3 types of puzzles
        //Level 21
        if (DataScript.data.levelSelected == 21)
        {
            // Levels 21 to 30 each pass eleven layout values; any other level starts nothing, so
            // gameStarted stays false. Level 21 sends the base layer to (0, -2.3), layer1 to
            // (-1.5, 0) at 155 degrees, layer2 to (2, 1.5) at 68 degrees, and layer3 to (1.5, 3)
            // at 120 degrees.
            StartCoroutine(RotatePuzzles(0f, -2.3f, -1.5f, 0f, 155f, 2f, 1.5f, 68f, 1.5f, 3f, 120f));
        }
        //Level 22
        if (DataScript.data.levelSelected == 22)
        {
            // Level 22 also calls iOSReviewRequest.Request before the animation.
            iOSReviewRequest.Request();
            StartCoroutine(RotatePuzzles(-1f, -3f, 2.5f, -.5f, 110f, 3f, 1f, -44f, -2f, 3f, -130f));
        }
        //Level 23
        if (DataScript.data.levelSelected == 23)
        {
            StartCoroutine(RotatePuzzles(1f, -3f, -2f, -2f, -133f, 1.7f, 1f, 177f, 3f, 2f, 120f));
        }
        //Level 24
        if (DataScript.data.levelSelected == 24)
        {
            StartCoroutine(RotatePuzzles(0f, -3f, 3f, -.5f, 55f, 1f, 1.5f, -170f, -2f, 3f, 170f));
        }
        //Level 25
        if (DataScript.data.levelSelected == 25)
        {
            StartCoroutine(RotatePuzzles(1f, -2.5f, -2f, -1f, 95f, 2f, 1.5f, 170f, 1.5f, 2.5f, 60f));
        }
        //Level 26
        if (DataScript.data.levelSelected == 26)
        {
            StartCoroutine(RotatePuzzles(0f, -3f, -1.5f, 0f, -160f, 2f, 1f, -120f, 3f, 2f, 140f));
        }
        //Level 27
        if (DataScript.data.levelSelected == 27)
        {
            StartCoroutine(RotatePuzzles(1f, -2f, 3f, -.5f, 55f, 2f, .5f, -55f, -1f, 1.5f, 160f));
        }
        //Level 28
        if (DataScript.data.levelSelected == 28)
        {
            StartCoroutine(RotatePuzzles(-1f, -3f, -2f, -.5f, 77f, 1f, 1f, -66f, 3f, 3f, 45f));
        }
        //Level 29
        if (DataScript.data.levelSelected == 29)
        {
            StartCoroutine(RotatePuzzles(2f, -2.5f, 3f, 0f, 110f, -1f, 1.5f, 67f, 2.5f, 3f, -160f));
        }
        //Level 30
        if (DataScript.data.levelSelected == 30)
        {
            StartCoroutine(RotatePuzzles(-1.5f, -2.7f, -2f, -1f, 160f, 1.5f, 1f, 88f, 3f, 2f, 22f));
        }
    }

    void Update()
    {
    }

    /// <summary>
    /// Arguments follow layer order: the base layer's stop x0, y0, then x, y and z angle for layers
    /// 1, 2 and 3. Each stage yields until its progress passes 1, so the stages never overlap.
    /// </summary>
    IEnumerator RotatePuzzles(float x0, float y0, float x1, float y1, float rz1, float x2, float y2, float rz2, float x3, float y3, float rz3)
    {
        //Base Layer moving in
        baseLayerText.SetActive(true);
        float progress = 0f;
        float TimeScale = 0.75f;
        Vector3 InitialPosition = layer0.transform.position;
        Vector3 targetPosition = new Vector3(x0, y0, 0);

        // Progress grows by 0.75 per second, about 1.33 s per slide. Because the last frame can
        // push progress past 1 before reaching the end point, the position is set to the target
        // after the loop.
        while (progress <= 1f)
        {
            layer0.transform.position = Vector3.Lerp(InitialPosition, targetPosition, progress);
            progress += Time.deltaTime * TimeScale;
            yield return null;
        }
        layer0.transform.position = targetPosition;

        //Layer 1 moving in
        layer1Text.SetActive(true);
        float progress1 = 0f;
        float TimeScale1 = 0.75f;
        Vector3 InitialPosition1 = layer1.transform.position;
        Vector3 targetPosition1 = new Vector3(x1, y1, 0);

        while (progress1 <= 1f)
        {
            layer1.transform.position = Vector3.Lerp(InitialPosition1, targetPosition1, progress1);
            progress1 += Time.deltaTime * TimeScale1;
            yield return null;
        }
        layer1.transform.position = targetPosition1;

        //Layer 2 moving in
        layer2Text.SetActive(true);
        float progress2 = 0f;
        float TimeScale2 = 0.75f;
        Vector3 InitialPosition2 = layer2.transform.position;
        Vector3 targetPosition2 = new Vector3(x2, y2, 0);

        while (progress2 <= 1f)
        {
            layer2.transform.position = Vector3.Lerp(InitialPosition2, targetPosition2, progress2);
            progress2 += Time.deltaTime * TimeScale2;
            yield return null;
        }
        layer2.transform.position = targetPosition2;

        //Layer 3 moving in
        layer3Text.SetActive(true);
        float progress3 = 0f;
        float TimeScale3 = 0.75f;
        Vector3 InitialPosition3 = layer3.transform.position;
        Vector3 targetPosition3 = new Vector3(x3, y3, 0);

        while (progress3 <= 1f)
        {
            layer3.transform.position = Vector3.Lerp(InitialPosition3, targetPosition3, progress3);
            progress3 += Time.deltaTime * TimeScale3;
            yield return null;
        }
        layer3.transform.position = targetPosition3;

        // After a 0.25 s pause all four planes fade in separate coroutines while the rotation
        // runs, and the four labels hide together.
        yield return new WaitForSeconds(.25f);
        StartCoroutine(FadePlaneOut(plane0));
        StartCoroutine(FadePlaneOut(plane1));
        StartCoroutine(FadePlaneOut(plane2));
        StartCoroutine(FadePlaneOut(plane3));
        baseLayerText.SetActive(false);
        layer1Text.SetActive(false);
        layer2Text.SetActive(false);
        layer3Text.SetActive(false);

        //rotating puzzles
        float progressRotate = 0f;
        float TimeScaleRotate = 0.75f;
        Quaternion initialRotation = layer0.transform.rotation;
        Quaternion initialRotation1 = layer1.transform.rotation;
        Quaternion initialRotation2 = layer2.transform.rotation;
        Quaternion initialRotation3 = layer3.transform.rotation;
        Quaternion targetRotation1 = Quaternion.Euler(0f, 0f, rz1);
        Quaternion targetRotation2 = Quaternion.Euler(0f, 0f, rz2);
        Quaternion targetRotation3 = Quaternion.Euler(0f, 0f, rz3);

        // The four layers turn in step over about 1.33 s. Slerp uses the shorter arc from each
        // current rotation, and exact final rotations are assigned after the loop.
        while (progressRotate <= 1f)
        {
            layer0.transform.rotation = Quaternion.Slerp(initialRotation, targetRotation, progressRotate);
            layer1.transform.rotation = Quaternion.Slerp(initialRotation1, targetRotation1, progressRotate);
            layer2.transform.rotation = Quaternion.Slerp(initialRotation2, targetRotation2, progressRotate);
            layer3.transform.rotation = Quaternion.Slerp(initialRotation3, targetRotation3, progressRotate);

            progressRotate += Time.deltaTime * TimeScaleRotate;
            yield return null;
        }
        layer0.transform.rotation = targetRotation;
        layer1.transform.rotation = targetRotation1;
        layer2.transform.rotation = targetRotation2;
        layer3.transform.rotation = targetRotation3;

        //Base Layer returning
        float progress4 = 0f;
        // The base layer returns to the origin in about 1 s. The full sequence takes close to 7.9
        // s: four slides of 1.33 s, the pause, the rotation and this return.
        float TimeScale4 = 1f;
        Vector3 InitialPosition4 = layer0.transform.position;
        Vector3 targetPosition4 = new Vector3(0f, 0f, 0);

        while (progress4 <= 1f)
        {
            layer0.transform.position = Vector3.Lerp(InitialPosition4, targetPosition4, progress4);
            progress4 += Time.deltaTime * TimeScale4;
            yield return null;
        }
        layer0.transform.position = targetPosition4;

        // Nothing else in the class sets gameStarted, so it turns true only when the whole
        // animation completes.
        gameStarted = true;
    }

    public void TapHomeButton()
    {
        // Plays the tap sound from this object's AudioSource, then heads for the main menu once
        // the fade ends.
        GetComponent<AudioSource>().Play();
        loadSceneString = "MainMenu";
        StartCoroutine(LoadNextSceneCoroutine());
    }

    public void TapForwardButton()
    {
        GetComponent<AudioSource>().Play();
        loadSceneString = "LevelMenu";
        StartCoroutine(LoadNextSceneCoroutine());
    }

    IEnumerator LoadNextSceneCoroutine()
    {
        // Restarts the panel at 0.01 alpha and fades it to opaque in 0.25 s; the equal wait loads
        // the scene only after the screen is covered.
        transitionPanel.canvasRenderer.SetAlpha(.01f);
        transitionPanel.CrossFadeAlpha(1f, .25f, false);
        yield return new WaitForSeconds(.25f);
        SceneManager.LoadScene(loadSceneString);
    }

    IEnumerator FadePlaneOut(GameObject plane)
    {
        // Reading material creates a per-renderer instance, so changing its colour affects only
        // this plane.
        MeshRenderer puzzleMesh = plane.GetComponent<MeshRenderer>();
        Color color = puzzleMesh.material.color;
        // Whatever the starting alpha, it is set to 0.2 and then lowered by 0.25 per second. The
        // loop stops once alpha is no longer positive, after about 0.8 s.
        color.a = 0.2f;
        puzzleMesh.material.color = color;

        while (color.a > 0f)
        {
            color.a -= 0.25f * Time.deltaTime;
            puzzleMesh.material.color = color;
            yield return null;
        }
    }
}
