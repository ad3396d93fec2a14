/*
 * Two-layer version of the touch puzzle. The player picks a layer with two buttons, then twists
 * and drags only that layer, and the win needs both layers lined up at once. LateUpdate runs while
 * canSwipe and the gameStarted flag of GameSetup2.GS2 are both true; it rotates, moves and clamps
 * the selected layer, then tests both layers. Layer1Selected and Layer2Selected swap the selection
 * and pause input for half a second through DelayCanSwipe. On winning, gameStarted is cleared and
 * progress saved, and Update eases both layers home.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PuzzleMovement2 : MonoBehaviour {

    public Camera mainCamera;
    private SaveLoad saveLoad;
    public GameObject layer1;
    public GameObject layer2;

    private Vector3 offset1;
    /// <summary>
    /// Each layer keeps its own velocity, but only the selected one's is applied and decayed. A
    /// layer switched away from mid-glide therefore freezes and resumes gliding when selected
    /// again.
    /// </summary>
    private float velocityX1 = 0.0f;
    private float velocityY1 = 0.0f;

    private Vector3 offset2;
    private float velocityX2 = 0.0f;
    private float velocityY2 = 0.0f;

    public GameObject winText;
    public GameObject forwardButton;

    private bool gameWin = false;
    private bool startGame = false;
    private bool startGreenWin = false;

    /// <summary>
    /// Hold timer for the win: 0.75 seconds the first time, 1 second after any reset.
    /// </summary>
    private float targetTime = 0.75f;
    private Quaternion originalRotationValue = Quaternion.Euler(0, 0, 0);
    /// <summary>
    /// The settle animation sends both layers to the world origin, while the win test uses local
    /// positions.
    /// </summary>
    private Vector3 originalPositionValue = new Vector3(0, 0, 0);

    /// <summary>
    /// Tuning for layer 1's drag: velocity gain per pixel is xSpeed1 * distance1 * 0.0004, which is
    /// 0.0004 units with the defaults.
    /// </summary>
    public float distance1 = 1.0f;
    public float xSpeed1 = 1.0f;
    public float ySpeed1 = 1.0f;

    public float yMinLimit1 = -90.0f;
    public float yMaxLimit1 = 90.0f;

    public float distanceMin1 = 10.0f;
    public float distanceMax1 = 10.0f;

    public float smoothTime1 = 2.0f;

    public Vector3 dragDistance1 = new Vector3(0, 0, 0);


    /// <summary>
    /// The same tuning for layer 2, read only while layer 2 is selected.
    /// </summary>
    public float distance2 = 1.0f;
    public float xSpeed2 = 1.0f;
    public float ySpeed2 = 1.0f;

    public float yMinLimit2 = -90.0f;
    public float yMaxLimit2 = 90.0f;

    public float distanceMin2 = 10.0f;
    public float distanceMax2 = 10.0f;

    public float smoothTime2 = 2.0f;

    public Vector3 dragDistance2 = new Vector3(0, 0, 0);

    // ROTATION
    public GameObject borderRight;
    public GameObject borderLeft;
    public GameObject borderTop;
    public GameObject borderBottom;

    /// <summary>
    /// Turn gain of about 1.571: a 20 degree twist turns the selected layer about 31.4 degrees.
    /// </summary>
    private const float pinchTurnRatio = Mathf.PI / 2;
    private const float minTurnAngle = 0.0f;
    private const float pinchRatio = 1;
    private const float minPinchDistance = 0.0f;
    private const float panRatio = 1;
    private const float minPanDistance = 0.0f;

    /// <summary>
    /// Static results of this class's Calculate, separate from the same-named fields in
    /// PuzzleMovement.
    /// </summary>
    public static float turnAngleDelta;
    public static float turnAngle;
    public static float pinchDistanceDelta;
    public static float pinchDistance;

    /// <summary>
    /// The selection handlers keep exactly one of the two flags true; LateUpdate reads only
    /// layer1Selected.
    /// </summary>
    private bool layer1Selected = true;
    public GameObject layer1ButtonHighlight;
    public GameObject layer2ButtonHighlight;
    private bool layer2Selected = false;

    /// <summary>
    /// False for 0.5 seconds after a layer button tap. While it is false, LateUpdate skips input,
    /// clamping and the win test, so the hold timer neither counts down nor resets.
    /// </summary>
    private bool canSwipe = true;

    public AudioSource click;
    public AudioSource gameWinSound;

    public GameObject hintButton;
    public GameObject hintButtonText;
    private bool hintActivated = false;

    /// <summary>
    /// Extra image shown only on level 11, from Start until that level is won.
    /// </summary>
    public GameObject tapImageObject;

    private ParticleSystem star1;
    public GameObject starParticles1;

    void Start()
    {
        // This SaveLoad both loads data here and records a win through Save in LateUpdate.
        saveLoad = mainCamera.GetComponent<SaveLoad>();
        saveLoad.Load();
        star1 = starParticles1.GetComponent<ParticleSystem>();

        if(DataScript.data.levelSelected == 11)
        {
            tapImageObject.SetActive(true);
        }
    }

    public static void Calculate()
    {
        // reset values
        pinchDistance = pinchDistanceDelta = 0;
        // Reset on each call so stale rotation is not applied after the fingers stop.
        turnAngle = turnAngleDelta = 0;

        if (Input.touchCount == 2)
        {

            var touch1 = Input.touches[0];
            var touch2 = Input.touches[1];

            // Only a frame with two touches where at least one finger moved yields a turn.
            if (touch1.phase == TouchPhase.Moved ||
            touch2.phase == TouchPhase.Moved)
            {
                // update the current distance and angle
                turnAngle = Angle(touch1.position, touch2.position);

                // pinch & turn
                var prevTurn = Angle(touch1.position - touch1.deltaPosition,
                touch2.position - touch2.deltaPosition);
        

                // calculate the delta
                turnAngleDelta = Mathf.DeltaAngle(prevTurn, turnAngle);

                // apply sensitivity
                if (Mathf.Abs(turnAngleDelta) > minTurnAngle)
                {
                    // A line turning from 2 to 358 degrees gives a DeltaAngle of -4, which scaling
                    // makes about -6.3.
                    turnAngleDelta *= pinchTurnRatio;
                }
                else
                {
                    // reset if below minimum
                    turnAngle = turnAngleDelta = 0;
                }

            }
        }
    }


    void Update()
    {
        if (gameWin)
        {
            // Sound and particles start once, on the first frame after the win.
            if(startGreenWin == false)
            {
                startGreenWin = true;
                gameWinSound.Play();
                star1.Play();
            }
            // slowly rotates layers to their correct position
            layer1.transform.rotation = Quaternion.Slerp(layer1.transform.rotation, originalRotationValue, 0.05f);
            layer1.transform.position = Vector3.Lerp(layer1.transform.position, originalPositionValue, 0.05f);
            // Both layers close 5 percent of their remaining gap to identity and origin each
            // frame.
            layer2.transform.rotation = Quaternion.Slerp(layer2.transform.rotation, originalRotationValue, 0.05f);
            layer2.transform.position = Vector3.Lerp(layer2.transform.position, originalPositionValue, 0.05f);
        }
    }


    void LateUpdate()
    {
        // Both gates must hold: gameStarted is cleared on winning, and canSwipe drops during a
        // layer switch.
        if(canSwipe == true && GameSetup2.GS2.gameStarted == true)
        {
            //ROTATION
            if (layer1Selected == true)
            {
                // Calculate runs in either branch; the branches differ only in which layer
                // receives the rotation.
                PuzzleMovement2.Calculate();

                layer1.transform.Rotate(Vector3.forward * PuzzleMovement2.turnAngleDelta, Space.World);
            }
            else
            {
                PuzzleMovement2.Calculate();

                layer2.transform.Rotate(Vector3.forward * PuzzleMovement2.turnAngleDelta, Space.World);
            }

            // POSITION
    
            if (layer1Selected == true)
            {
                // Single-touch drag for layer 1: 40 pixels up gives velocityY1 -= 0.016 with
                // defaults, and the negated Translate then moves the layer up 0.016 units per
                // frame.
                if (Input.touchCount == 1)
                {
                    Touch touch1 = Input.GetTouch(0);

                    if (touch1.phase == TouchPhase.Moved)
                    {
                        dragDistance1 = touch1.deltaPosition;
                        velocityX1 += xSpeed1 * dragDistance1.x * distance1 * 0.0004f;
                        velocityY1 -= ySpeed1 * dragDistance1.y * distance1 * 0.0004f;
                    }
                }

                // Applied every frame even without a touch, then decayed by Lerp; at 60 fps with
                // smoothTime1 2.0 about 3.3 percent is lost per frame.
                layer1.transform.Translate(Vector3.right * velocityX1, Space.World);
                layer1.transform.Translate(Vector3.up * -velocityY1, Space.World);

                velocityX1 = Mathf.Lerp(velocityX1, 0, Time.deltaTime * smoothTime1);
                velocityY1 = Mathf.Lerp(velocityY1, 0, Time.deltaTime * smoothTime1);

                // if puzzle goes off screen, push back into view
                if (layer1.transform.position.x > borderRight.transform.position.x)
                {
                    // Each axis is clamped separately to its border object's coordinate, and z is
                    // reset to 0.
                    layer1.transform.position = new Vector3(borderRight.transform.position.x, layer1.transform.position.y, 0);
                }
                if (layer1.transform.position.x < borderLeft.transform.position.x)
                {
                    layer1.transform.position = new Vector3(borderLeft.transform.position.x, layer1.transform.position.y, 0);
                }
                if (layer1.transform.position.y > borderTop.transform.position.y)
                {
                    layer1.transform.position = new Vector3(layer1.transform.position.x, borderTop.transform.position.y, 0);
                }
                if (layer1.transform.position.y < borderBottom.transform.position.y)
                {
                    layer1.transform.position = new Vector3(layer1.transform.position.x, borderBottom.transform.position.y, 0);
                }
            }
            else
            {
                // Layer 2 mirrors layer 1 with its own velocity and tuning but the same four
                // borders.
                if (Input.touchCount == 1)
                {
                    Touch touch1 = Input.GetTouch(0);

                    if (touch1.phase == TouchPhase.Moved)
                    {
                        dragDistance2 = touch1.deltaPosition;
                        velocityX2 += xSpeed2 * dragDistance2.x * distance2 * 0.0004f;
                        velocityY2 -= ySpeed2 * dragDistance2.y * distance2 * 0.0004f;
                    }
                }

                layer2.transform.Translate(Vector3.right * velocityX2, Space.World);
                layer2.transform.Translate(Vector3.up * -velocityY2, Space.World);

                velocityX2 = Mathf.Lerp(velocityX2, 0, Time.deltaTime * smoothTime2);
                velocityY2 = Mathf.Lerp(velocityY2, 0, Time.deltaTime * smoothTime2);

                // if puzzle goes off screen, push back into view
                if (layer2.transform.position.x > borderRight.transform.position.x)
                {
                    layer2.transform.position = new Vector3(borderRight.transform.position.x, layer2.transform.position.y, 0);
                }
                if (layer2.transform.position.x < borderLeft.transform.position.x)
                {
                    layer2.transform.position = new Vector3(borderLeft.transform.position.x, layer2.transform.position.y, 0);
                }
                if (layer2.transform.position.y > borderTop.transform.position.y)
                {
                    layer2.transform.position = new Vector3(layer2.transform.position.x, borderTop.transform.position.y, 0);
                }
                if (layer2.transform.position.y < borderBottom.transform.position.y)
                {
                    layer2.transform.position = new Vector3(layer2.transform.position.x, borderBottom.transform.position.y, 0);
                }
            }

            // WIN and VICTORY condition

            if(layer1.transform.localPosition.x > -0.1f)
            {
                // Win test: both layers' local x and y strictly within 0.1 of zero, and both world
                // rotations within 5 degrees of identity.
                if(layer1.transform.localPosition.x < 0.1f)
                {
                    if(layer1.transform.localPosition.y > -0.1f)
                    {
                        if(layer1.transform.localPosition.y < 0.1f)
                        {
                            if(layer2.transform.localPosition.x > -0.1f)
                            {
                                if(layer2.transform.localPosition.x < 0.1f)
                                {
                                    if(layer2.transform.localPosition.y > -0.1f)
                                    {
                                        if(layer2.transform.localPosition.y < 0.1f)
                                        {
                                            // Both angle tests share one condition; if either
                                            // fails, control still reaches the return below, so
                                            // the hold timer pauses instead of resetting.
                                            if (Quaternion.Angle(layer1.transform.rotation, originalRotationValue) <= 5 && Quaternion.Angle(layer2.transform.rotation, originalRotationValue) <= 5)
                                            {
                                                // Counts down across frames while all tests pass; at
                                                // 60 fps the 1 second hold takes about 60 frames.
                                                targetTime -= Time.deltaTime;
                                                if(targetTime <= 0.0f)
                                                {
                                                    winText.SetActive(true);
                                                    forwardButton.SetActive(true);
                                                    hintButton.SetActive(false);
                                                    gameWin = true;
                                                    // Clearing gameStarted stops further LateUpdate work
                                                    // unless it is set again, so this block and its save
                                                    // run once.
                                                    GameSetup2.GS2.gameStarted = false;

                                                    // Levels 11 to 20 set their matching levelNUnlocked
                                                    // flag and save; level 11 also hides the tap image.
                                                    if (DataScript.data.levelSelected == 11)
                                                    {
                                                        tapImageObject.SetActive(false);
                                                        DataScript.data.level11Unlocked = true;
                                                        saveLoad.Save();
                                                    }
                                                    if (DataScript.data.levelSelected == 12)
                                                    {
                                                        DataScript.data.level12Unlocked = true;
                                                        saveLoad.Save();
                                                    }
                                                    if (DataScript.data.levelSelected == 13)
                                                    {
                                                        DataScript.data.level13Unlocked = true;
                                                        saveLoad.Save();
                                                    }
                                                    if (DataScript.data.levelSelected == 14)
                                                    {
                                                        DataScript.data.level14Unlocked = true;
                                                        saveLoad.Save();
                                                    }
                                                    if (DataScript.data.levelSelected == 15)
                                                    {
                                                        DataScript.data.level15Unlocked = true;
                                                        saveLoad.Save();
                                                    }
                                                    if (DataScript.data.levelSelected == 16)
                                                    {
                                                        DataScript.data.level16Unlocked = true;
                                                        saveLoad.Save();
                                                    }
                                                    if (DataScript.data.levelSelected == 17)
                                                    {
                                                        DataScript.data.level17Unlocked = true;
                                                        saveLoad.Save();
                                                    }
                                                    if (DataScript.data.levelSelected == 18)
                                                    {
                                                        DataScript.data.level18Unlocked = true;
                                                        saveLoad.Save();
                                                    }
                                                    if (DataScript.data.levelSelected == 19)
                                                    {
                                                        DataScript.data.level19Unlocked = true;
                                                        saveLoad.Save();
                                                    }
                                                    if (DataScript.data.levelSelected == 20)
                                                    {
                                                        DataScript.data.level20Unlocked = true;
                                                        saveLoad.Save();
                                                    }


                                                }
                                                
                                            }
                                            // Returning here keeps the hold time from resetting
                                            // once both positions are in range.
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Reached only when a position test on either layer fails, restarting the hold at 1
            // second.
            targetTime = 1f;
        }
    }

    // LAYER SELECTION

    public void Layer1Selected()
    {
        // Selects layer 1: plays the click, moves the highlight to its button and pauses input
        // until DelayCanSwipe finishes.
        click.Play();
        canSwipe = false;
        layer1Selected = true;
        layer2Selected = false;
        layer1ButtonHighlight.SetActive(true);
        layer2ButtonHighlight.SetActive(false);
        StartCoroutine(DelayCanSwipe());
    }

    public void Layer2Selected()
    {
        // Selects layer 2 the same way, with the highlights swapped.
        click.Play();
        canSwipe = false;
        layer1Selected = false;
        layer2Selected = true;
        layer1ButtonHighlight.SetActive(false);
        layer2ButtonHighlight.SetActive(true);
        StartCoroutine(DelayCanSwipe());
    }

    IEnumerator DelayCanSwipe()
    {
        // WaitForSeconds counts scaled time, so the pause follows Time.timeScale.
        yield return new WaitForSeconds(0.5f);
        canSwipe = true;
    }

    private static float Angle(Vector2 pos1, Vector2 pos2)
    {
        Vector2 from = pos2 - pos1;
        Vector2 to = new Vector2(1, 0);

        float result = Vector2.Angle(from, to);
        Vector3 cross = Vector3.Cross(from, to);

        // Mirrors directions below the x axis so the result runs counterclockwise over 0 to 360;
        // (1, -1) gives 45, then 315.
        if (cross.z > 0)
        {
            result = 360f - result;
        }

        return result;
    }

    public void TapHintButton()
    {
        // Toggles the hint text; the click sound plays only when the hint is shown.
        if (hintActivated == false)
        {
            GetComponent<AudioSource>().Play();
            hintActivated = true;
            hintButtonText.SetActive(true);
        }
        else
        {
            hintActivated = false;
            hintButtonText.SetActive(false);
        }
    }
}
