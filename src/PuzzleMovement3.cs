/*
 * Runs a touch puzzle of three layers: the player picks one layer with buttons, turns it with a
 * two-finger twist and slides it with a one-finger drag, and wins when all three sit near the
 * centre with near-zero rotation. LateUpdate does the input work each frame while
 * GameSetup3.GS3.gameStarted and canSwipe are both true. It sends the shared static turn delta
 * from Calculate and the per-layer velocity fields to whichever layer is selected. A win is
 * accepted only after the aligned state has held for a countdown; it then shows the win UI, clears
 * gameStarted so input stops, unlocks a level flag in DataScript and saves through SaveLoad.
 * Update then plays the win effects once and eases every layer back to identity rotation at the
 * world origin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The GameObject needs its own AudioSource, since TapHintButton plays the one found with
/// GetComponent, and mainCamera must carry a SaveLoad.
/// </summary>
public class PuzzleMovement3 : MonoBehaviour
{
    public Camera mainCamera;
    /// <summary>
    /// Taken from mainCamera in Start; used there to load, and in LateUpdate to save after a win.
    /// </summary>
    private SaveLoad saveLoad;

    public GameObject layer1;
    public GameObject layer2;
    public GameObject layer3;
    private Vector3 offset1;
    /// <summary>
    /// Per-layer drag velocity in units per frame, built up by touch deltas and decayed toward zero
    /// only while that layer is selected and input is allowed; a deselected layer keeps its
    /// leftover velocity frozen until selected again.
    /// </summary>
    private float velocityX1;
    private float velocityY1;
    private Vector3 offset2;
    private float velocityX2;
    private float velocityY2;
    private Vector3 offset3;
    private float velocityX3;
    private float velocityY3;
    public GameObject winText;
    public GameObject forwardButton;

    /// <summary>
    /// Set once the win countdown runs out; Update reads it to play the effects and ease the layers
    /// home.
    /// </summary>
    private bool gameWin;
    private bool startGame;
    /// <summary>
    /// Guards the win sound and particles so they start only on the first Update after gameWin.
    /// </summary>
    private bool startGreenWin;

    public GameObject borderRight;
    public GameObject borderLeft;
    public GameObject borderTop;
    public GameObject borderBottom;

    public GameObject layer1ButtonHighlight;
    public GameObject layer2ButtonHighlight;
    public GameObject layer3ButtonHighlight;

    /// <summary>
    /// Layer1 starts selected. LateUpdate tests layer1, then layer2, and otherwise drives layer3,
    /// so layer3 moves whenever the first two flags are false.
    /// </summary>
    private bool layer1Selected = true;
    private bool layer2Selected;
    private bool layer3Selected;
    /// <summary>
    /// The selection methods clear this for half a second, so touches during that window neither
    /// turn nor drag any layer and the win check pauses too.
    /// </summary>
    private bool canSwipe = true;

    public AudioSource click;
    public AudioSource gameWinSound;

    public GameObject hintButton;
    public GameObject hintButtonText;
    private bool hintActivated;

    //Pinch to Zoom
    const float pinchTurnRatio = Mathf.PI / 2;
    /// <summary>
    /// With a threshold of zero, Calculate scales every non-zero turn delta.
    /// </summary>
    const float minTurnAngle = 0.0f;

    const float pinchRatio = 1f;
    const float minPinchDistance = 0.0f;

    const float panRatio = 1f;
    const float minPanDistance = 0.0f;  // Prevent too small changes.

    /// <summary>
    /// Static, so all instances share them; Calculate rewrites them and LateUpdate reads
    /// turnAngleDelta straight after.
    /// </summary>
    public static float turnAngleDelta;   // Angle in degrees since last update
    public static float turnAngle;        // Actual angle

    public static float pinchDistanceDelta;   // The change in the length of the diagonal
    public static float pinchDistance;        // The distance between the fingers

    // Variables to movement the object
    public float distance1 = 1.0f;
    /// <summary>
    /// Drag tuning for layer1: LateUpdate multiplies xSpeed1, ySpeed1 and distance1 into each touch
    /// delta, and smoothTime1 sets how fast the velocity decays.
    /// </summary>
    public float xSpeed1 = 1.0f;
    public float ySpeed1 = 1.0f;
    public float yMinLimit1 = -90f;
    public float yMaxLimit1 = 90f;
    public float distanceMin1 = 10.0f;
    public float distanceMax1 = 10.0f;
    public float smoothTime1 = 2.0f;

    /// <summary>
    /// Last single-finger delta in screen pixels for layer1, held only between reading the touch
    /// and adding it to the velocity.
    /// </summary>
    public Vector3 dragDistance1 = new Vector3(0, 0, 0);

    /// <summary>
    /// Same tuning as layer1, applied to layer2.
    /// </summary>
    public float distance2 = 1.0f;
    public float xSpeed2 = 1.0f;
    public float ySpeed2 = 1.0f;
    public float yMinLimit2 = -90f;
    public float yMaxLimit2 = 90f;
    public float distanceMin2 = 10.0f;
    public float distanceMax2 = 10.0f;
    public float smoothTime2 = 2.0f;

    public Vector3 dragDistance2 = new Vector3(0, 0, 0);

    /// <summary>
    /// Same tuning as layer1, applied to layer3.
    /// </summary>
    public float distance3 = 1.0f;
    public float xSpeed3 = 1.0f;
    public float ySpeed3 = 1.0f;
    public float yMinLimit3 = -90f;
    public float yMaxLimit3 = 90f;
    public float distanceMin3 = 10.0f;
    public float distanceMax3 = 10.0f;
    public float smoothTime3 = 2.0f;

    public Vector3 dragDistance3 = new Vector3(0, 0, 0);

    /// <summary>
    /// Seconds the aligned state must hold before a win. It starts at 0.5, but LateUpdate refills
    /// it to 1.0 whenever any layer leaves the centre box, so later attempts need a full second.
    /// </summary>
    private float targetTime = 0.5f;

    /// <summary>
    /// Target for the rotation part of the win check and for the ease-home rotation;
    /// originalPositionValue below is the ease-home position, the world origin.
    /// </summary>
    private Quaternion originalRotationValue = Quaternion.Euler(0, 0, 0);
    private Vector3 originalPositionValue = new Vector3(0, 0, 0);

    //Particles
    private ParticleSystem star1;
    /// <summary>
    /// Must carry a ParticleSystem; Start caches it in star1 for the win.
    /// </summary>
    public GameObject starParticles1;

    // Start is called before the first frame update
    void Start()
    {
        // mainCamera must have a SaveLoad component, or this lookup gives null and the Load call
        // throws.
        saveLoad = mainCamera.GetComponent<SaveLoad>();
        saveLoad.Load();

        star1 = starParticles1.GetComponent<ParticleSystem>();
    }

    /// <summary>
    /// Turns this frame's two-finger twist into turnAngleDelta in degrees. Both outputs are zeroed
    /// first, so a frame without exactly two touches, or with neither finger moving, gives no
    /// rotation. The delta is the change in the finger line's angle since last frame, wrapped by
    /// Mathf.DeltaAngle into -180..180 and then scaled. Example: the line was at 350° and is now at
    /// 5°, giving 15, scaled to about 23.6.
    /// </summary>
    public static void Calculate() {
        // Reset values
        pinchDistance = pinchDistanceDelta = 0;
        turnAngle = turnAngleDelta = 0;

        // Store this frame's touches in local temp variables to simplify code
        if (Input.touchCount == 2)
        {
            Touch touch0 = Input.touches[0];
            Touch touch1 = Input.touches[1];

            // Only calculate zoom/turn if a finger moved
            if (touch0.phase == TouchPhase.Moved || touch1.phase == TouchPhase.Moved)
            {
                // Work out how big the pinch/turn is
                turnAngle = Angle(touch0.position, touch1.position);
                // Subtracting deltaPosition rebuilds where each finger was on the previous frame.
                float prevTurn = Angle(touch0.position - touch0.deltaPosition, touch1.position - touch1.deltaPosition);
                // DeltaAngle takes the short way round, so crossing the 0/360 seam gives a small
                // delta instead of about ±345.
                turnAngleDelta = Mathf.DeltaAngle(prevTurn, turnAngle);

                if (Mathf.Abs(turnAngleDelta) > minTurnAngle)
                {
                    // Multiplies by pi/2 (about 1.57), so a 10 degree finger twist turns the layer
                    // about 15.7 degrees.
                    turnAngleDelta *= pinchTurnRatio;
                }
                else
                {
                    // Reached only when the delta is exactly zero, which clears the angle as well.
                    turnAngle = turnAngleDelta = 0;
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Runs regardless of gameStarted, so the ease-home continues after LateUpdate has stopped
        // handling input.
        if (gameWin)
        {
            if (!startGreenWin)
            {
                startGreenWin = true;
                gameWinSound.Play();

                star1.Play();
            }

            // Each frame closes 5% of the remaining gap, which slows near the target and never
            // quite arrives; the speed of the approach depends on frame rate.
            layer1.transform.rotation = Quaternion.Slerp(layer1.transform.rotation, originalRotationValue, 0.05f);
            layer1.transform.position = Vector3.Lerp(layer1.transform.position, originalPositionValue, 0.05f);

            layer2.transform.rotation = Quaternion.Slerp(layer2.transform.rotation, originalRotationValue, 0.05f);
            layer2.transform.position = Vector3.Lerp(layer2.transform.position, originalPositionValue, 0.05f);

            layer3.transform.rotation = Quaternion.Slerp(layer3.transform.rotation, originalRotationValue, 0.05f);
            layer3.transform.position = Vector3.Lerp(layer3.transform.position, originalPositionValue, 0.05f);
        }

    }

    /// <summary>
    /// Each frame of play: twist and drag the selected layer, clamp it inside the borders, then
    /// test all three layers for the win.
    /// </summary>
    private void LateUpdate()
    {
        // This gate covers the whole body, including the win countdown, so nothing runs during a
        // selection delay or once the game has stopped.
        if (canSwipe && GameSetup3.GS3.gameStarted == true)
        {
            if (layer1Selected == true)
            {
                //Rotate
                PuzzleMovement3.Calculate();

                // Turns about local Z by Calculate's delta; with no two-finger twist the delta is
                // zero and the layer does not turn.
                layer1.transform.Rotate(Vector3.forward * turnAngleDelta);
            }
            else if (layer2Selected == true)
            {
                PuzzleMovement3.Calculate();

                layer2.transform.Rotate(Vector3.forward * turnAngleDelta);
            }
            else
            {
                //Rotate
                PuzzleMovement3.Calculate();

                layer3.transform.Rotate(Vector3.forward * turnAngleDelta);
            }



            if (layer1Selected == true)
            {
                // Only exactly one touch drags, so a two-finger twist never also slides the layer.
                if (Input.touchCount == 1)
                {
                    Touch t = Input.GetTouch(0);
                    if (t.phase == TouchPhase.Moved)
                    {
                        dragDistance1 = t.deltaPosition;

                        // Converts the pixel delta to velocity: with default speeds and distance,
                        // a 50 pixel move adds 0.02. The Y term is subtracted here and negated
                        // again in the Translate below, so the layer follows the finger upward.
                        velocityX1 += xSpeed1 * dragDistance1.x * distance1 * 0.0004f;
                        velocityY1 -= ySpeed1 * dragDistance1.y * distance1 * 0.0004f;

                    }
                }

                // Translate works in the layer's own space by default, so after a twist the drag
                // moves along the rotated axes, not the screen axes.
                layer1.transform.Translate(Vector3.right * velocityX1);
                layer1.transform.Translate(Vector3.up * -velocityY1);

                // Lerps toward zero by deltaTime times smoothTime1: at 60 fps and 2.0 about 96.7%
                // of the velocity survives each frame, and if the product reaches 1 the velocity
                // stops at once.
                velocityX1 = Mathf.Lerp(velocityX1, 0, Time.deltaTime * smoothTime1);
                velocityY1 = Mathf.Lerp(velocityY1, 0, Time.deltaTime * smoothTime1);

                // Clamps world x and y to the border objects and forces z to 0; the velocity is
                // left as is, so the layer stays pressed against the edge until the velocity
                // decays.
                if (layer1.transform.position.x > borderRight.transform.position.x)
                {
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
            else if (layer2Selected == true)
            {
                // Same drag, decay and clamp as layer1, using the layer2 fields.
                if (Input.touchCount == 1)
                {
                    Touch t = Input.GetTouch(0);
                    if (t.phase == TouchPhase.Moved)
                    {
                        dragDistance2 = t.deltaPosition;

                        velocityX2 += xSpeed2 * dragDistance2.x * distance2 * 0.0004f;
                        velocityY2 -= ySpeed2 * dragDistance2.y * distance2 * 0.0004f;

                    }
                }

                layer2.transform.Translate(Vector3.right * velocityX2);
                layer2.transform.Translate(Vector3.up * -velocityY2);

                velocityX2 = Mathf.Lerp(velocityX2, 0, Time.deltaTime * smoothTime2);
                velocityY2 = Mathf.Lerp(velocityY2, 0, Time.deltaTime * smoothTime2);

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
            else
            {
                // Same drag, decay and clamp as layer1, using the layer3 fields.
                if (Input.touchCount == 1)
                {
                    Touch t = Input.GetTouch(0);
                    if (t.phase == TouchPhase.Moved)
                    {
                        dragDistance3 = t.deltaPosition;

                        velocityX3 += xSpeed3 * dragDistance3.x * distance3 * 0.0004f;
                        velocityY3 -= ySpeed3 * dragDistance3.y * distance3 * 0.0004f;

                    }
                }

                layer3.transform.Translate(Vector3.right * velocityX3);
                layer3.transform.Translate(Vector3.up * -velocityY3);

                velocityX3 = Mathf.Lerp(velocityX3, 0, Time.deltaTime * smoothTime3);
                velocityY3 = Mathf.Lerp(velocityY3, 0, Time.deltaTime * smoothTime3);

                if (layer3.transform.position.x > borderRight.transform.position.x)
                {
                    layer3.transform.position = new Vector3(borderRight.transform.position.x, layer3.transform.position.y, 0);
                }
                if (layer3.transform.position.x < borderLeft.transform.position.x)
                {
                    layer3.transform.position = new Vector3(borderLeft.transform.position.x, layer3.transform.position.y, 0);
                }

                if (layer3.transform.position.y > borderTop.transform.position.y)
                {
                    layer3.transform.position = new Vector3(layer3.transform.position.x, borderTop.transform.position.y, 0);
                }
                if (layer3.transform.position.y < borderBottom.transform.position.y)
                {
                    layer3.transform.position = new Vector3(layer3.transform.position.x, borderBottom.transform.position.y, 0);
                }
            }

            // Becomes true only when every layer's local x and y lie strictly inside ±0.1; if it
            // stays false, the countdown is refilled below.
            bool layersCentred = false;

            if (layer1.transform.localPosition.x > -0.1f)
            {
                if (layer1.transform.localPosition.x < 0.1f)
                {
                    if (layer1.transform.localPosition.y > -0.1f)
                    {
                        if (layer1.transform.localPosition.y < 0.1f)
                        {

                            if (layer2.transform.localPosition.x > -0.1f)
                            {
                                if (layer2.transform.localPosition.x < 0.1f)
                                {
                                    if (layer2.transform.localPosition.y > -0.1f)
                                    {
                                        if (layer2.transform.localPosition.y < 0.1f)
                                        {
                                            if (layer3.transform.localPosition.x > -0.1f)
                                            {
                                                if (layer3.transform.localPosition.x < 0.1f)
                                                {
                                                    if (layer3.transform.localPosition.y > -0.1f)
                                                    {
                                                        if (layer3.transform.localPosition.y < 0.1f)
                                                        {
                                                            layersCentred = true;

                                                            // Each rotation must also be within 5 degrees of
                                                            // identity. Because layersCentred is already set,
                                                            // centred positions with rotations off leave
                                                            // targetTime paused rather than refilled.
                                                            if (Quaternion.Angle(layer1.transform.rotation, originalRotationValue) <= 5)
                                                            {
                                                                if (Quaternion.Angle(layer2.transform.rotation, originalRotationValue) <= 5)
                                                                {
                                                                    if (Quaternion.Angle(layer3.transform.rotation, originalRotationValue) <= 5)
                                                                    {
                                                                        // Counts down only while everything is aligned; from
                                                                        // 1.0 at 60 fps, about 60 consecutive aligned frames
                                                                        // trigger the win.
                                                                        targetTime -= Time.deltaTime;

                                                                        if (targetTime <= 0.0f)
                                                                        {
                                                                            winText.SetActive(true);
                                                                            forwardButton.SetActive(true);
                                                                            hintButton.SetActive(false);

                                                                            gameWin = true;
                                                                            // Clearing gameStarted stops LateUpdate's body, so
                                                                            // this block runs once and the layers are left to
                                                                            // Update's ease-home.
                                                                            GameSetup3.GS3.gameStarted = false;

                                                                            // Sets the unlock flag with the same number as
                                                                            // levelSelected, for 21 through 30, and saves; any
                                                                            // other value unlocks nothing and skips the save.
                                                                            if (DataScript.data.levelSelected == 21)
                                                                            {
                                                                                DataScript.data.level21Unlocked = true;
                                                                                saveLoad.Save();
                                                                            }
                                                                            if (DataScript.data.levelSelected == 22)
                                                                            {
                                                                                DataScript.data.level22Unlocked = true;
                                                                                saveLoad.Save();
                                                                            }
                                                                            if (DataScript.data.levelSelected == 23)
                                                                            {
                                                                                DataScript.data.level23Unlocked = true;
                                                                                saveLoad.Save();
                                                                            }
                                                                            if (DataScript.data.levelSelected == 24)
                                                                            {
                                                                                DataScript.data.level24Unlocked = true;
                                                                                saveLoad.Save();
                                                                            }
                                                                            if (DataScript.data.levelSelected == 25)
                                                                            {
                                                                                DataScript.data.level25Unlocked = true;
                                                                                saveLoad.Save();
                                                                            }

                                                                            if (DataScript.data.levelSelected == 26)
                                                                            {
                                                                                DataScript.data.level26Unlocked = true;
                                                                                saveLoad.Save();
                                                                            }
                                                                            if (DataScript.data.levelSelected == 27)
                                                                            {
                                                                                DataScript.data.level27Unlocked = true;
                                                                                saveLoad.Save();
                                                                            }
                                                                            if (DataScript.data.levelSelected == 28)
                                                                            {
                                                                                DataScript.data.level28Unlocked = true;
                                                                                saveLoad.Save();
                                                                            }
                                                                            if (DataScript.data.levelSelected == 29)
                                                                            {
                                                                                DataScript.data.level29Unlocked = true;
                                                                                saveLoad.Save();
                                                                            }

                                                                            if (DataScript.data.levelSelected == 30)
                                                                            {
                                                                                DataScript.data.level30Unlocked = true;
                                                                                saveLoad.Save();
                                                                            }

                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (!layersCentred)
            {
                // Refills the hold time whenever a layer is off-centre, so the aligned state must
                // hold without a break.
                targetTime = 1.0f;
            }
        }
    }

    /// <summary>
    /// Button handler: selects layer1, shows only its highlight and blocks input for half a second
    /// through DelayCanSwipe. The other layers' velocities are left untouched.
    /// </summary>
    public void Layer1Selected()
    {
        click.Play();

        canSwipe = false;
        layer1Selected = true;
        layer2Selected = false;
        layer3Selected = false;
        layer1ButtonHighlight.SetActive(true);
        layer2ButtonHighlight.SetActive(false);
        layer3ButtonHighlight.SetActive(false);

        StartCoroutine(DelayCanSwipe());
    }

    /// <summary>
    /// Same as Layer1Selected, for layer2.
    /// </summary>
    public void Layer2Selected()
    {
        click.Play();

        canSwipe = false;
        layer1Selected = false;
        layer2Selected = true;
        layer3Selected = false;
        layer1ButtonHighlight.SetActive(false);
        layer2ButtonHighlight.SetActive(true);
        layer3ButtonHighlight.SetActive(false);

        StartCoroutine(DelayCanSwipe());
    }

    /// <summary>
    /// Same as Layer1Selected, for layer3.
    /// </summary>
    public void Layer3Selected()
    {
        click.Play();

        canSwipe = false;
        layer1Selected = false;
        layer2Selected = false;
        layer3Selected = true;
        layer1ButtonHighlight.SetActive(false);
        layer2ButtonHighlight.SetActive(false);
        layer3ButtonHighlight.SetActive(true);

        StartCoroutine(DelayCanSwipe());
    }

    /// <summary>
    /// Each selection starts one of these, and earlier ones are not stopped, so after rapid taps
    /// input comes back 0.5 s after the first tap.
    /// </summary>
    IEnumerator DelayCanSwipe()
    {
        yield return new WaitForSeconds(0.5f);
        canSwipe = true;
    }

    /// <summary>
    /// Returns the direction from pos1 to pos2 as 0..360 degrees counter-clockwise from +x.
    /// Vector2.Angle is unsigned (0..180), and the cross product with (1,0) has z equal to minus
    /// the y of from, so a line pointing downward is mirrored. Example: from = (0,-1) gives 90,
    /// cross.z = 1, result 270.
    /// </summary>
    static float Angle(Vector2 pos1, Vector2 pos2)
    {
        Vector2 from = pos2 - pos1;
        Vector2 to = new Vector2(1, 0);

        float result = Vector2.Angle(from, to);
        Vector3 cross = Vector3.Cross(from, to);

        if (cross.z > 0)
        {
            result = 360f - result;
        }

        return result;
    }

    /// <summary>
    /// Toggles the hint text; the AudioSource on this object plays only when the text is being
    /// shown.
    /// </summary>
    public void TapHintButton()
    {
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
