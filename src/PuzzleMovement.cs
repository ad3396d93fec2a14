/*
 * Lets the player drag and twist one puzzle layer by touch until it lines up, then shows the win
 * and saves progress. While the gameStarted flag of GameSetup1.GS1 is true, LateUpdate reads the
 * twist through the static Calculate and rotates the layer. A one-finger drag adds to a velocity
 * that moves the layer and decays each frame, and the position is clamped to four border objects.
 * Once the layer has stayed near its local origin and unrotated long enough, LateUpdate clears
 * gameStarted, shows the win UI and saves. Update then plays effects once and eases the layer
 * home.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PuzzleMovement : MonoBehaviour {

	public Camera mainCamera;
	private SaveLoad saveLoad;
	public GameObject layer1;

    private Vector3 offset;
    private float velocityX = 0.0f;
    private float velocityY = 0.0f;
    public GameObject winText;
    public GameObject forwardButton;

    private bool gameWin = false;
    private bool startGame = false;
    private bool startGreenWin = false;

    /// <summary>
    /// Seconds the layer must stay aligned before the win fires: 0.75 for the first hold, 1 after
    /// any position miss resets it.
    /// </summary>
    private float targetTime = 0.75f;
    /// <summary>
    /// The identity rotation is the target for both the win test and the settle animation. The
    /// world origin is used only by the settle animation, because the win test measures local
    /// position.
    /// </summary>
    private Quaternion originalRotationValue = Quaternion.Euler(0, 0, 0);
    private Vector3 originalPositionValue = new Vector3(0, 0, 0);

    public float distance = 1.0f;
    public float xSpeed = 1.0f;
    public float ySpeed = 1.0f;

    public float yMinLimit = -90.0f;
    public float yMaxLimit = 90.0f;

    public float distanceMin = 10.0f;
    public float distanceMax = 10.0f;

    /// <summary>
    /// Glide decay: each frame velocity is scaled by 1 - deltaTime * smoothTime, so at 60 fps with
    /// 2.0 it keeps about 96.7 percent. If the product reaches 1, Lerp clamps and the velocity
    /// drops to zero at once.
    /// </summary>
    public float smoothTime = 2.0f;

    public Vector3 dragDistance = new Vector3(0, 0, 0);

    // ROTATION
    public GameObject borderRight;
    public GameObject borderLeft;
    public GameObject borderTop;
    public GameObject borderBottom;
  
    /// <summary>
    /// Turn gain of about 1.571: a 10 degree twist between frames rotates the layer about 15.7
    /// degrees.
    /// </summary>
    private const float pinchTurnRatio = Mathf.PI / 2;
    private const float minTurnAngle = 0.0f;
    private const float pinchRatio = 1;
    private const float minPinchDistance = 0.0f;
    private const float panRatio = 1;
    private const float minPanDistance = 0.0f;

    /// <summary>
    /// Written by Calculate and read by LateUpdate in the same frame; static, so shared by every
    /// PuzzleMovement instance.
    /// </summary>
    public static float turnAngleDelta;
    public static float turnAngle;
    public static float pinchDistanceDelta;
    public static float pinchDistance;

    public GameObject hintButton;
    public GameObject hintButtonText;
    private bool hintActivated = false;

    private ParticleSystem star1;
    public GameObject starParticles1;


    void Start()
    {
        saveLoad = mainCamera.GetComponent<SaveLoad>();
        saveLoad.Load();
        star1 = starParticles1.GetComponent<ParticleSystem>();
    }

    public static void Calculate()
    {
        // reset values
        pinchDistance = pinchDistanceDelta = 0;
        // Cleared on each call so a frame without a moving two-finger touch applies no rotation.
        turnAngle = turnAngleDelta = 0;

        if (Input.touchCount == 2)
        {

            var touch1 = Input.touches[0];
            var touch2 = Input.touches[1];

            // One moving finger is enough; the other may stay still and act as a pivot.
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
                    // turnAngleDelta comes from Mathf.DeltaAngle, the shortest signed difference
                    // between -180 and 180, so a line moving from 350 to 5 degrees gives +15
                    // rather than -345 before this scaling.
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
        if(gameWin)
        {
            // startGreenWin makes the sound and particles fire once, on the first frame after the
            // win.
            if(startGreenWin == false)
            {
                startGreenWin = true;
                GetComponent<AudioSource>().Play();
                star1.Play();
            }
            // slowly rotates layers to their correct position
            layer1.transform.rotation = Quaternion.Slerp(layer1.transform.rotation, originalRotationValue, 0.05f);
            // Each frame closes 5 percent of the remaining gap, so about 45 frames leave roughly a
            // tenth of the starting offset.
            layer1.transform.position = Vector3.Lerp(layer1.transform.position, originalPositionValue, 0.05f);
        }
    }

    void LateUpdate()
    {
        if(GameSetup1.GS1.gameStarted == true)
        {
            // ROTATION

            PuzzleMovement.Calculate();

            // Rotates around world Z; turnAngleDelta is zero unless two touches moved this frame.
            layer1.transform.Rotate(Vector3.forward * PuzzleMovement.turnAngleDelta, Space.World);


            // POSITION

            if (Input.touchCount == 1)
            {
                // Panning needs exactly one touch, so a two-finger twist does not also move the
                // layer.
                Touch touch1 = Input.GetTouch(0);

                if (touch1.phase == TouchPhase.Moved)
                {
                    dragDistance = touch1.deltaPosition;
                    // With default tuning, a 50 pixel rightward drag adds 1 * 50 * 1 * 0.0004 =
                    // 0.02 to velocityX. For y the drag is subtracted here and negated again in
                    // the Translate, so the layer follows the finger upward.
                    velocityX += xSpeed * dragDistance.x * distance * 0.0004f;
                    velocityY -= ySpeed * dragDistance.y * distance * 0.0004f;
                }
            }


            // Applied every frame, touch or not, which makes the layer keep gliding after release;
            // clamping below also forces z back to 0.
            layer1.transform.Translate(Vector3.right * velocityX, Space.World);
            layer1.transform.Translate(Vector3.up * -velocityY, Space.World);

            velocityX = Mathf.Lerp(velocityX, 0, Time.deltaTime * smoothTime);
            velocityY = Mathf.Lerp(velocityY, 0, Time.deltaTime * smoothTime);

             // if puzzle goes off screen, push back into view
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

            // WIN and VICTORY condition

            if (layer1.transform.localPosition.x > -0.1f)
            {
                // Win test: local x and y strictly between -0.1 and 0.1, and world rotation within
                // 5 degrees of identity.
                if (layer1.transform.localPosition.x < 0.1f)
                {
                    if (layer1.transform.localPosition.y > -0.1f)
                    {
                        if (layer1.transform.localPosition.y < 0.1f)
                        {
                            if (Quaternion.Angle(layer1.transform.rotation, originalRotationValue) <= 5)
                            {
                                // Counts down across frames while the position and angle tests
                                // pass.
                                targetTime -= Time.deltaTime;
                                if (targetTime <= 0.0f)
                                {
                                    winText.SetActive(true);
                                    forwardButton.SetActive(true);
                                    hintButton.SetActive(false);
                                    gameWin = true;
                                    // With gameStarted cleared, later LateUpdate calls skip input
                                    // and this check unless the flag is set again.
                                    GameSetup1.GS1.gameStarted = false;

                                    // Levels 1 to 10 each set their matching levelNUnlocked flag
                                    // and save; any other level number saves nothing here.
                                    if (DataScript.data.levelSelected == 1)
                                    {
                                        DataScript.data.level1Unlocked = true;
                                        saveLoad.Save();
                                    }
                                    if (DataScript.data.levelSelected == 2)
                                    {
                                        DataScript.data.level2Unlocked = true;
                                        saveLoad.Save();
                                    }
                                    if (DataScript.data.levelSelected == 3)
                                    {
                                        DataScript.data.level3Unlocked = true;
                                        saveLoad.Save();
                                    }
                                    if (DataScript.data.levelSelected == 4)
                                    {
                                        DataScript.data.level4Unlocked = true;
                                        saveLoad.Save();
                                    }
                                    if (DataScript.data.levelSelected == 5)
                                    {
                                        DataScript.data.level5Unlocked = true;
                                        saveLoad.Save();
                                    }
                                    if (DataScript.data.levelSelected == 6)
                                    {
                                        DataScript.data.level6Unlocked = true;
                                        saveLoad.Save();
                                    }
                                    if (DataScript.data.levelSelected == 7)
                                    {
                                        DataScript.data.level7Unlocked = true;
                                        saveLoad.Save();
                                    }
                                    if (DataScript.data.levelSelected == 8)
                                    {
                                        DataScript.data.level8Unlocked = true;
                                        saveLoad.Save();
                                    }
                                    if (DataScript.data.levelSelected == 9)
                                    {
                                        DataScript.data.level9Unlocked = true;
                                        saveLoad.Save();
                                    }
                                    if (DataScript.data.levelSelected == 10)
                                    {
                                        DataScript.data.level10Unlocked = true;
                                        saveLoad.Save();
                                    }
                                } 
                            }
                            // Reached whenever the position is in range, even if the angle test
                            // failed, so a bad angle pauses the countdown instead of resetting it.
                            return;
                        }
                    }
                }
            }
            // Reached only when a position test fails, restarting the hold at 1 second.
            targetTime = 1f;
        }
    }

    private static float Angle(Vector2 pos1, Vector2 pos2)
    {
        Vector2 from = pos2 - pos1;
        Vector2 to = new Vector2(1, 0);

        float result = Vector2.Angle(from, to);
        Vector3 cross = Vector3.Cross(from, to);

        // Vector2.Angle is unsigned (0 to 180). The cross product's z equals -from.y, so a
        // direction below the x axis is mirrored, making the result run counterclockwise over 0 to
        // 360; for example (0, -1) gives 90 and then 270.
        if (cross.z > 0)
        {
            result = 360f - result;
        }

        return result;
    }

    public void TapHintButton()
    {
        // The click plays only when the hint is being shown, not when it is hidden.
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
