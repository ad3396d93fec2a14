/*
 * Runs a single-layer tutorial puzzle in which one finger drags the layer with a gliding velocity,
 * kept inside four border objects. When the layer sits near its parent's origin with little z
 * rotation for long enough, LateUpdate hides the swipe prompt, shows the win UI, sets
 * level1Unlocked and saves. Update then eases the layer onto the world origin and plays the win
 * sound and particles once.
 */
using UnityEngine;
using UnityEngine.UI;

public class PuzzleMovementTutorial : MonoBehaviour
{
	public Camera mainCamera;
	private SaveLoad saveLoad;

	public GameObject layer1;
	Vector3 offset;
	/// <summary>
	/// Velocity in world units per frame, grown by drags and decayed in every LateUpdate.
	/// </summary>
	float velocityX;
	float velocityY;
	public GameObject winText;
	public GameObject forwardButton;
	public GameObject swipeObject;
	bool gameWin;
	bool startGame;
	bool startGreenWin;
	public GameObject borderRight;
	public GameObject borderLeft;
	public GameObject borderTop;
	public GameObject borderBottom;

	//PINCH TO ROTATE CODE STARTS HERE
	const float pinchTurnRatio = Mathf.PI / 2;
	const float minTurnAngle = 0f; // Modify this to slow down turn animation

	const float pinchRatio = 1f;
	const float minPinchDistance = 0f;

	const float panRatio = 1f;
	const float minPanDistance = 0f;

	static public float turnAngleDelta; // Rotation in degree in Pinch animation
	static public float turnAngle = 0;  // Absolute Angle between the two Pinch fingers

	static public float pinchDistanceDelta; // Pinch Distance
	static public float pinchDistance;    // Pinch Distance

	/// <summary>
	/// Stores the signed per-frame twist of the two-finger line, scaled by π/2, in the static
	/// turnAngleDelta, which every instance shares.
	/// </summary>
	static public void Calculate()
	{
		pinchDistance = pinchDistanceDelta = 0;
		turnAngle = turnAngleDelta = 0;

		// if two fingers are touching the screen at the same time ...
		if (Input.touchCount == 2)
		{

			// ... now get the touch data which is exclusively for two fingers that are currently touching the screen
			Touch touchZero = Input.touches[0];
			Touch touchOne = Input.touches[1];

			// Check if there was at least movement made by one or both of the fingers 
			if (touchZero.phase == TouchPhase.Moved || touchOne.phase == TouchPhase.Moved)
			{
				turnAngle = Angle(touchZero.position, touchOne.position);
				float prevTurn = Angle(touchZero.position - touchZero.deltaPosition, touchOne.position - touchOne.deltaPosition);
				turnAngleDelta = Mathf.DeltaAngle(prevTurn, turnAngle);

				// Rotate
				if (Mathf.Abs(turnAngleDelta) > minTurnAngle)
				{
					turnAngleDelta *= pinchTurnRatio;
				}
				else turnAngle = turnAngleDelta = 0;
			}
		}
	}
	//PINCH TO ROTATE CODE ENDS HERE

	// Drag distance.
	public Vector3 dragDistance = new Vector3(0, 0, 0);
	public float distance = 1f;
	public float xSpeed = 1f;
	public float ySpeed = 1f;
	public float yMinLimit = -90f;
	public float yMaxLimit = 90f;
	public float distanceMin = 10f;
	public float distanceMax = 10f;
	public float smoothTime = 2f;

	/// <summary>
	/// Countdown for holding the solved pose: 0.75 s at first, refilled to 1 s whenever the layer
	/// leaves the position window.
	/// </summary>
	float targetTime = 0.75f;
	Quaternion originalRotationValue = Quaternion.Euler(0, 0, 0);
	Vector3 originalPositionValue = new Vector3(0f, 0f, 0f);

	// Use this for initialization
	void Start()
	{
		// Load runs here, ahead of the Save in the win path.
		saveLoad = mainCamera.GetComponent<SaveLoad>();
		saveLoad.Load();
		star1 = starParticles1.GetComponent<ParticleSystem>();
	}

	// Update is called once per frame
	void Update()
	{
		// After a win, the layer closes 5% of its remaining gap to the home pose each frame;
		// startGreenWin limits the sound and particles to one play.
		if (gameWin)
		{
			if (startGreenWin == false)
			{
				startGreenWin = true;
				GetComponent<AudioSource>().Play();
				star1.Play();
			}
			layer1.transform.rotation = Quaternion.Slerp(layer1.transform.rotation, originalRotationValue, 0.05f);
			layer1.transform.position = Vector3.Lerp(layer1.transform.position, originalPositionValue, 0.05f);
		}

	}
	void LateUpdate()
	{
		// Input and the win check stop once the shared gameStarted flag is false, and the win
		// block clears it.
		if (GameSetupTutorial.GST.gameStarted == true)
		{
			if (Input.touchCount == 1)
			{
				Touch touch = Input.GetTouch(0);

				if (touch.phase == TouchPhase.Moved)
				{
					dragDistance = touch.deltaPosition;
					// With default speeds, a 50-pixel swipe adds 0.02 units per frame; velocityY
					// is stored negated and negated again when translating, so an upward swipe
					// moves up.
					velocityX += xSpeed * dragDistance.x * distance * 0.0004f;
					velocityY -= ySpeed * dragDistance.y * distance * 0.0004f;
				}
			}
			layer1.transform.Translate(Vector3.right * velocityX);
			layer1.transform.Translate(Vector3.up * -velocityY);
			// Decays the glide by about 3.3% per frame at 60 fps with smoothTime 2; a long frame
			// pushes Lerp's clamped t to 1 and stops it.
			velocityX = Mathf.Lerp(velocityX, 0, Time.deltaTime * smoothTime);
			velocityY = Mathf.Lerp(velocityY, 0, Time.deltaTime * smoothTime);

			// The clamps use the borders' world positions and reset z to 0, one axis at a time.
			if (layer1.transform.position.x > borderRight.transform.position.x)
			{
				layer1.transform.position = new Vector3(borderRight.transform.position.x, layer1.transform.position.y, 0f);
			}
			if (layer1.transform.position.x < borderLeft.transform.position.x)
			{
				layer1.transform.position = new Vector3(borderLeft.transform.position.x, layer1.transform.position.y, 0f);
			}
			if (layer1.transform.position.y > borderTop.transform.position.y)
			{
				layer1.transform.position = new Vector3(layer1.transform.position.x, borderTop.transform.position.y, 0f);
			}
			if (layer1.transform.position.y < borderBottom.transform.position.y)
			{
				layer1.transform.position = new Vector3(layer1.transform.position.x, borderBottom.transform.position.y, 0f);
			}

			// The position must be strictly within ±0.1 of the parent's origin on x and y; leaving
			// that window refills the countdown, while a failed rotation test alone only pauses
			// it.
			if (layer1.transform.localPosition.x > -0.1f && layer1.transform.localPosition.x < 0.1f && layer1.transform.localPosition.y > -0.1f && layer1.transform.localPosition.y < 0.1f)
			{
				if (layer1.transform.eulerAngles.z > -5f && layer1.transform.eulerAngles.z < 5f)
				{
					targetTime -= Time.deltaTime;
					if (targetTime <= 0.0f)
					{
						swipeObject.SetActive(false);
						winText.SetActive(true);
						forwardButton.SetActive(true);
						hintButton.SetActive(false);
						gameWin = true;
						GameSetupTutorial.GST.gameStarted = false;
						// The tutorial sets level1Unlocked and saves without checking which level
						// is selected.
						DataScript.data.level1Unlocked = true;
						saveLoad.Save();
					}
				}
			}
			else
			{
				targetTime = 1f;
			}
		}
	}

	/// <summary>
	/// Heading of the line from pos1 to pos2 in degrees, 0 to 360, counterclockwise from +x; for
	/// example, from = (0, -1) gives 270.
	/// </summary>
	private static float Angle(Vector2 pos1, Vector2 pos2)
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
	/// Toggles the hint text; the sound plays only when the hint is switched on.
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

	public GameObject hintButton;
	public GameObject hintButtonText;
	bool hintActivated;
	ParticleSystem star1;
	public GameObject starParticles1;
}
