/*
 * Sets up one puzzle level with three layers: it pins the side borders to the screen edges, fades
 * in from the transition panel, loads saved data and then plays an opening animation picked by the
 * selected level. RotatePuzzles slides each layer into place in turn, fades the planes, turns the
 * layers and finally brings the base layer back to the origin. Only then does gameStarted become
 * true. The home and forward buttons share one fade-out coroutine, which loads whichever scene
 * name the handler stored last.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameSetup2 : MonoBehaviour
{
    /// <summary>
    /// Static handle to the first instance that gets enabled; OnEnable never replaces it once it is
    /// set.
    /// </summary>
    public static GameSetup2 GS2;
    public Camera mainCamera;
    private SaveLoad saveLoad;
    public bool gameStarted;

    public GameObject layer0;
    public GameObject layer1;
    public GameObject layer2;
    public GameObject plane0;
    public GameObject plane1;
    public GameObject plane2;
    public GameObject baseLayerText;
    public GameObject layer1Text;
    public GameObject layer2Text;
    public bool gameWinColorStart, winColorStart;
    public Image transitionPanel;
    public GameObject borderRight;
    public GameObject borderLeft;

    /// <summary>
    /// Target for layer0 in the rotation step. It is the identity, so the base layer always ends
    /// unrotated while the other layers take per-level angles.
    /// </summary>
    Quaternion targetRotation = Quaternion.Euler(0f, 0f, 0f);
    /// <summary>
    /// Scene name read by LoadNextSceneCoroutine; each tap handler sets it before starting that
    /// coroutine.
    /// </summary>
    string loadSceneString = "MainMenu";

    private void OnEnable()
    {
        if (GS2 == null)
        {
            GS2 = this;
        }
     }

    void Start()
    {
        // With a perspective camera, ScreenToWorldPoint at depth 0 returns the camera position.
        // The camera is therefore made orthographic just long enough to read the screen edges in
        // world units. The corners are read from Camera.main, so this switch only affects them
        // when mainCamera is that camera.
        mainCamera.orthographic = true;
        Vector3 LowerLeftCameraCorner = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
        Vector3 UpperRightCameraCorner = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
        // Only x changes: each border keeps its own y and gets z 0, so it lines up with the right
        // or left screen edge.
        borderRight.transform.position = new Vector3(UpperRightCameraCorner.x, borderRight.transform.position.y, 0);
        borderLeft.transform.position = new Vector3(LowerLeftCameraCorner.x, borderLeft.transform.position.y, 0);
        mainCamera.orthographic = false;

        // Fades the panel to transparent over 2 seconds of scaled time, revealing the level.
        transitionPanel.CrossFadeAlpha(0f, 2f, false);
        saveLoad = mainCamera.GetComponent<SaveLoad>();
        saveLoad.Load();
        gameWinColorStart = false;
        winColorStart = false;

        // Each level from 11 to 20 passes its own layout; for any other value no animation starts
        // and gameStarted stays false. For level 11 the base layer slides to (-2, -2), layer1 to
        // (-1, 0) turned to 115 degrees, and layer2 to (1.5, 1.5) turned to -75 degrees.
        if (DataScript.data.levelSelected == 11)
        {
            StartCoroutine(RotatePuzzles(-2f, -2f, -1f, 0f, 115f, 1.5f, 1.5f, -75f));
        }

        if (DataScript.data.levelSelected == 12)
        {
            // Level 12 also calls iOSReviewRequest.Request before starting its animation.
            iOSReviewRequest.Request();
            StartCoroutine(RotatePuzzles(.5f, -2f, -1.2f, 0f, -160f, 2.5f, 2f, 100f));
        }

        if (DataScript.data.levelSelected == 13)
        {
            StartCoroutine(RotatePuzzles(-2.5f, -2.2f, -2f, 0.5f, 65f, 4f, 1.5f, 110f));
        }

        if (DataScript.data.levelSelected == 14)
        {
            StartCoroutine(RotatePuzzles(2f, -1.5f, 3f, 0f, -77f, -1.70f, 1.5f, -150f));
        }

        if (DataScript.data.levelSelected == 15)
        {
            StartCoroutine(RotatePuzzles(1f, -2.7f, 1.5f, -0.5f, 45f, -1f, 2f, 120f));
        }

        if (DataScript.data.levelSelected == 16)
        {
            StartCoroutine(RotatePuzzles(1f, -2f, -2f, 0.5f, -160f, 2.8f, 2f, -55f));
        }
        //Level 17
        if (DataScript.data.levelSelected == 17)
        {
            StartCoroutine(RotatePuzzles(-1f, -2.8f, 2f, 0f, 65f, 1.5f, 2f, -133f));
        }
        //Level 18
        if (DataScript.data.levelSelected == 18)
        {
            StartCoroutine(RotatePuzzles(-3f, -2.5f, 1f, 0.5f, -150f, 2.5f, 3f, 170f));
        }
        //Level 19
        if (DataScript.data.levelSelected == 19)
        {
            StartCoroutine(RotatePuzzles(0f, -2f, -1.7f, 0f, 88f, 3f, 2.5f, -33f));
        }
        //Level 20
        if (DataScript.data.levelSelected == 20)
        {
            StartCoroutine(RotatePuzzles(1f, -2f, 1f, 0f, 28f, -1f, 2f, -100f));
        }
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Parameters are in layer order: x0, y0 is the base layer's stop, then position and z angle
    /// for layer1 and for layer2. Each step waits until its own progress passes 1 before the next
    /// begins, so the layers move one after another.
    /// </summary>
    IEnumerator RotatePuzzles(float x0, float y0, float x1, float y1, float rz1, float x2, float y2, float rz2)
    {
        //Base Layer moving in
        baseLayerText.SetActive(true);
        float progress = 0f;
        float TimeScale = 0.75f;
        Vector3 InitialPosition = layer0.transform.position;
        Vector3 targetPosition = new Vector3(x0, y0, 0);

        // At 0.75 per second the slide takes about 1.33 s. The loop can exit with progress just
        // above 1 without drawing the end point, so the position is snapped to the target
        // afterwards.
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

        // After a 0.25 s pause the three planes fade in their own coroutines, running alongside
        // the rotation below, and all layer labels hide at once.
        yield return new WaitForSeconds(.25f);
        StartCoroutine(FadePlaneOut(plane0));
        StartCoroutine(FadePlaneOut(plane1));
        StartCoroutine(FadePlaneOut(plane2));
        baseLayerText.SetActive(false);
        layer1Text.SetActive(false);
        layer2Text.SetActive(false);

        //rotating puzzles
        float progressRotate = 0f;
        float TimeScaleRotate = 0.75f;
        Quaternion initialRotation = layer0.transform.rotation;
        Quaternion initialRotation1 = layer1.transform.rotation;
        Quaternion initialRotation2 = layer2.transform.rotation;
        Quaternion targetRotation1 = Quaternion.Euler(0f, 0f, rz1);
        Quaternion targetRotation2 = Quaternion.Euler(0f, 0f, rz2);

        // All layers turn together over about 1.33 s. Slerp takes the shorter arc from each
        // layer's current rotation, and the exact end rotations are set after the loop.
        while (progressRotate <= 1f)
        {
            layer0.transform.rotation = Quaternion.Slerp(initialRotation, targetRotation, progressRotate);
            layer1.transform.rotation = Quaternion.Slerp(initialRotation1, targetRotation1, progressRotate);
            layer2.transform.rotation = Quaternion.Slerp(initialRotation2, targetRotation2, progressRotate);

            progressRotate += Time.deltaTime * TimeScaleRotate;
            yield return null;
        }
        layer0.transform.rotation = targetRotation;
        layer1.transform.rotation = targetRotation1;
        layer2.transform.rotation = targetRotation2;

        //Base Layer returning
        float progress3 = 0f;
        // The base layer returns to the origin at full speed in about 1 s. The whole sequence
        // lasts roughly 5.25 s: three slides of 1.33 s, the pause, the rotation and this return.
        float TimeScale3 = 1f;
        Vector3 InitialPosition3 = layer0.transform.position;
        Vector3 targetPosition3 = new Vector3(0f, 0f, 0);

        while (progress3 <= 1f)
        {
            layer0.transform.position = Vector3.Lerp(InitialPosition3, targetPosition3, progress3);
            progress3 += Time.deltaTime * TimeScale3;
            yield return null;
        }
        layer0.transform.position = targetPosition3;

        // gameStarted is set only here, after every step has finished.
        gameStarted = true;
    }

    public void TapHomeButton()
    {
        // Plays this object's AudioSource as feedback, then leaves for the main menu after the
        // fade.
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
        // The panel restarts nearly transparent and fades to opaque over 0.25 s. The wait matches
        // that fade, so the scene changes once the screen is covered.
        transitionPanel.canvasRenderer.SetAlpha(.01f);
        transitionPanel.CrossFadeAlpha(1f, .25f, false);
        yield return new WaitForSeconds(.25f);
        SceneManager.LoadScene(loadSceneString);
    }

    IEnumerator FadePlaneOut(GameObject plane)
    {
        // Reading material gives this renderer its own material instance, so each plane fades
        // independently.
        MeshRenderer puzzleMesh = plane.GetComponent<MeshRenderer>();
        Color color = puzzleMesh.material.color;
        // Alpha is forced to 0.2 whatever it was, then drops by 0.25 per second, so each plane
        // reaches zero after about 0.8 s.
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
