/*
 * Runs a twist-to-solve puzzle. While GameSetupTutorial2.GST2.gameStarted is true, LateUpdate
 * turns layer1 by the two-finger twist that Calculate measures. It then checks whether the layer
 * rests near its local origin within 5 degrees of identity rotation. Holding that pose long enough
 * ends the round: UI objects switch, gameStarted is cleared, level2Unlocked is set and progress is
 * saved. Update then plays a sound and particles once and eases layer1 to the identity rotation
 * and world origin.
 */
using UnityEngine;

public class PuzzleMovementTutorial2 : MonoBehaviour
{
    public Camera mainCamera;
    SaveLoad saveLoad;

    public float distance = 1.0f;

    public float xSpeed = 1.0f;
    public float ySpeed = 1.0f;

    public float yMinLimit = -90f;
    public float yMaxLimit = 90f;

    public float distanceMin = 10f;
    public float distanceMax = 10f;

    public float smoothTime = 2.0f;

    public GameObject layer1;

    Vector3 offset;
    float velocityX;
    float velocityY;

    public Vector3 dragDistance = new Vector3(0, 0, 0);

    public GameObject winText;
    public GameObject forwardButton;
    public GameObject rotateObject;
    bool gameWin = false;
    bool startGame = false;
    bool startGreenWin = false;
    public GameObject borderRight;
    public GameObject borderLeft;
    public GameObject borderTop;
    public GameObject borderBottom;

    public GameObject hintButton;
    public GameObject hintButtonText;
    bool hintActivated = false;

    /// <summary>
    /// Seconds the solved pose must hold before the win. The first hold needs 0.75, but each reset
    /// in LateUpdate sets it to 1.0.
    /// </summary>
    float targetTime = 0.75f;

    ParticleSystem star1;

    public GameObject starParticles1;

    /// <summary>
    /// Target pose. The win check measures rotation against this identity quaternion, and Update
    /// eases layer1 toward both values after a win.
    /// </summary>
    Quaternion originalRotationValue = Quaternion.Euler(0.0f, 0.0f, 0.0f);
    Vector3 originalPositionValue = new Vector3(0.0f, 0.0f, 0.0f);

    void Start()
    {
        saveLoad = mainCamera.GetComponent<SaveLoad>();

        // Save writes every field of DataScript.data, so loading first keeps earlier progress in
        // it when the win adds level2Unlocked.
        saveLoad.Load();

        star1 = starParticles1.GetComponent<ParticleSystem>();
    }

    // Pinch related definition
    const float pinchTurnRatio = Mathf.PI / 2;
    const float minTurnAngle = 0;

    const float pinchRatio = 1;
    const float minPinchDistance = 0;

    // Pan related definition
    const float panRatio = 1;
    const float minPanDistance = 0;

    public static float turnAngleDelta, turnAngle;
    public static float pinchDistanceDelta, pinchDistance;

    /// <summary>
    /// Measures the per-frame twist of two touches: the angle of the line between them now versus
    /// one frame ago (position minus deltaPosition). Any other touch count, or no moving touch,
    /// leaves both turn values at zero.
    /// </summary>
    public static void Calculate()
    {
        // Reset pinchDistance
        pinchDistance = pinchDistanceDelta = 0;
        turnAngle = turnAngleDelta = 0;

        // There are 2 touches now, compute pinch
        if (Input.touchCount == 2)
        {
            // Store both touches.
            Touch touchZero = Input.touches[0];
            Touch touchOne = Input.touches[1];

            // Check if either touch is moving so that we dont compute when both are stationary
            if (touchZero.phase == TouchPhase.Moved || touchOne.phase == TouchPhase.Moved)
            {
                // This is the pinch part
                turnAngle = Angle(touchZero.position, touchOne.position);
                float prevTurn = Angle(touchZero.position - touchZero.deltaPosition,
                                       touchOne.position - touchOne.deltaPosition);
                // DeltaAngle gives the shortest signed difference, so crossing 0/360 works: going
                // from 350 to 10 yields 20, which pinchTurnRatio (about 1.571) scales to about
                // 31.4 degrees.
                turnAngleDelta = Mathf.DeltaAngle(prevTurn, turnAngle);

                // Pinch only in range
                if (Mathf.Abs(turnAngleDelta) > minTurnAngle)
                    turnAngleDelta *= pinchTurnRatio;
                else
                    turnAngle = turnAngleDelta = 0;
            }
        }
    }

    void Update()
    {
        // After a win, the first frame plays the sound and particles once. Each frame then closes
        // 5% of the remaining gap, leaving about 36% (0.95^20) after 20 frames.
        if (gameWin == true)
        {
            if (startGreenWin == false)
            {
                startGreenWin = true;
                //Play the sound
                GetComponent<AudioSource>().Play();

                star1.Play();
            }
            layer1.transform.rotation = Quaternion.Slerp(layer1.transform.rotation,
                                                        originalRotationValue, 0.05f);

            layer1.transform.position = Vector3.Lerp(layer1.transform.position,
                                                        originalPositionValue, 0.05f);
        }
    }

    void LateUpdate()
    {
        // A win clears gameStarted, so the win actions run once and touches stop rotating the
        // layer.
        if (GameSetupTutorial2.GST2.gameStarted == true)
        {
            // Update pinch value
            Calculate();

            layer1.transform.Rotate(Vector3.forward * turnAngleDelta);

            //Detect when the layer is back in its original place and orientation, then complete the game and turn the end text on
            if (layer1.transform.localPosition.x > -0.1f)
            {
                if (layer1.transform.localPosition.x < 0.1f)
                {
                    if (layer1.transform.localPosition.y > -0.1f)
                    {
                        if (layer1.transform.localPosition.y < 0.1f)
                        {
                            if (Quaternion.Angle(layer1.transform.rotation, originalRotationValue) <= 5)
                            {
                                // At 60 frames per second deltaTime is about 0.0167, so a 0.75 s
                                // hold takes about 45 frames.
                                targetTime -= Time.deltaTime;

                                if (targetTime <= 0.0f)
                                {
                                    rotateObject.SetActive(false);

                                    winText.SetActive(true);

                                    forwardButton.SetActive(true);

                                    hintButton.SetActive(false);

                                    gameWin = true;
                                    GameSetupTutorial2.GST2.gameStarted = false;

                                    DataScript.data.level2Unlocked = true;

                                    saveLoad.Save();
                                }
                            }
                        }
                        else
                        {
                            targetTime = 1.0f;
                        }
                    }
                    else
                    {
                        targetTime = 1.0f;
                    }
                }
                else
                {
                    targetTime = 1.0f;
                }
            }
            else
            {
                targetTime = 1.0f;
            }
        }
    }

    // This function finds the angle between two points
    static float Angle(Vector2 pos1, Vector2 pos2)
    {
        // Vector2.Angle gives only 0..180, so the sign of the cross product's z picks the half,
        // making a 0..360 angle from +x. For example, up (0, 1) gives z = -1 and stays 90.
        Vector2 from = pos2 - pos1;
        Vector2 to = new Vector2(1, 0);

        float result = Vector2.Angle(from, to);
        Vector3 cross = Vector3.Cross(from, to);

        // For a line pointing along -y, the result is 360 - 90 = 270.
        if (cross.z > 0)
            result = 360f - result;

        return result;
    }

    /// <summary>
    /// Toggles the hint text on each tap; the sound plays only when showing it.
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
