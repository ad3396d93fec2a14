/*
 * Drives a four-layer alignment puzzle in which the player picks one layer with a button, drags it
 * with one finger and twists it with two. Layer1Selected through Layer4Selected choose which layer
 * takes input and pause input for half a second. LateUpdate then applies the chosen layer's twist
 * and drag velocity to its transform, keeps it inside the border objects and tests all four layers
 * against the home pose. Once all four stay aligned long enough it shows the win UI, clears the
 * shared gameStarted flag, records an unlock for levels 31 to 40 and saves. After that, Update
 * eases every layer onto the origin and plays sound and particles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PuzzleMovement4 : MonoBehaviour
{
	public Camera mainCamera;
	/// <summary>
	/// Resolved from the main camera in Start, where Load runs ahead of any Save from the win path
	/// in LateUpdate.
	/// </summary>
	private SaveLoad saveLoad;

	public GameObject layer1;
	public GameObject layer2;
	public GameObject layer3;
	public GameObject layer4;
	Vector3 offset1;
	/// <summary>
	/// Per-layer velocities in world units per frame: drags add to them, LateUpdate moves the layer
	/// by them and then decays them toward zero.
	/// </summary>
	float velocityX1;
	float velocityY1;
	Vector3 offset2;
	float velocityX2;
	float velocityY2;
	Vector3 offset3;
	float velocityX3;
	float velocityY3;
	Vector3 offset4;
	float velocityX4;
	float velocityY4;
	public GameObject winText;
	public GameObject forwardButton;
	/// <summary>
	/// gameWin is set once by the win block in LateUpdate and from then on makes Update ease the
	/// layers home; startGreenWin keeps the win sound and particles to a single play.
	/// </summary>
	bool gameWin;
	bool startGame;
	bool startGreenWin;
	/// <summary>
	/// The world positions of these four objects clamp every layer: only x is read from the left
	/// and right borders and only y from the top and bottom ones.
	/// </summary>
	public GameObject borderRight;
	public GameObject borderLeft;
	public GameObject borderTop;
	public GameObject borderBottom;

	public GameObject layer1ButtonHighlight;
	public GameObject layer2ButtonHighlight;
	public GameObject layer3ButtonHighlight;
	public GameObject layer4ButtonHighlight;
	/// <summary>
	/// Each selection method sets exactly one of these to true; layer 1 starts selected, and if all
	/// were false LateUpdate would fall through to the layer 4 branch.
	/// </summary>
	bool layer1Selected = true;
	bool layer2Selected;
	bool layer3Selected;
	bool layer4Selected;

	public AudioSource click;
	public AudioSource gameWinSound;

	//PINCH TO ROTATE CODE STARTS HERE
	const float pinchTurnRatio = Mathf.PI / 2;
	const float minTurnAngle = 0f; // Modify this to slow down turn animation

	const float pinchRatio = 1f;
	const float minPinchDistance = 0f;

	const float panRatio = 1f;
	const float minPanDistance = 0f;

	/// <summary>
	/// Being static, these values are shared by every instance of the class and are overwritten on
	/// each Calculate call.
	/// </summary>
	static public float turnAngleDelta; // Rotation in degree in Pinch animation
	static public float turnAngle = 0;  // Absolute Angle between the two Pinch fingers

	static public float pinchDistanceDelta; // Pinch Distance
	static public float pinchDistance;    // Pinch Distance

	/// <summary>
	/// Computes how far the two-finger line turned this frame. turnAngle is the line's current
	/// heading, prevTurn is its heading a frame earlier (position minus deltaPosition), and
	/// Mathf.DeltaAngle takes the shortest signed step, so 350 to 10 degrees gives +20, not -340.
	/// The step is scaled by pinchTurnRatio (about 1.571), so that 20-degree twist turns the layer
	/// about 31.4 degrees.
	/// </summary>
	static public void Calculate()
	{
		// Clearing first means that a frame with fewer or more than two touches, or with neither
		// finger moving, yields a zero delta, so the layer stops turning.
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
					// With minTurnAngle at 0 every nonzero step passes; only an exactly zero step
					// reaches the else branch.
					turnAngleDelta *= pinchTurnRatio;
				}
				else turnAngle = turnAngleDelta = 0;
			}
		}
	}
	//PINCH TO ROTATE CODE ENDS HERE

	// Drag distance.
	public Vector3 dragDistance1 = new Vector3(0, 0, 0);
	/// <summary>
	/// Layer 1 drag tuning: xSpeed1, ySpeed1 and distance1 multiply the drag gain, and smoothTime1
	/// sets how fast the glide decays.
	/// </summary>
	public float distance1 = 1f;
	public float xSpeed1 = 1f;
	public float ySpeed1 = 1f;
	public float yMinLimit1 = -90f;
	public float yMaxLimit1 = 90f;
	public float distanceMin1 = 10f;
	public float distanceMax1 = 10f;
	public float smoothTime1 = 2f;

	// Drag distance.
	public Vector3 dragDistance2 = new Vector3(0, 0, 0);
	public float distance2 = 1f;
	public float xSpeed2 = 1f;
	public float ySpeed2 = 1f;
	public float yMinLimit2 = -90f;
	public float yMaxLimit2 = 90f;
	public float distanceMin2 = 10f;
	public float distanceMax2 = 10f;
	public float smoothTime2 = 2f;

	// Drag distance.
	public Vector3 dragDistance3 = new Vector3(0, 0, 0);
	public float distance3 = 1f;
	public float xSpeed3 = 1f;
	public float ySpeed3 = 1f;
	public float yMinLimit3 = -90f;
	public float yMaxLimit3 = 90f;
	public float distanceMin3 = 10f;
	public float distanceMax3 = 10f;
	public float smoothTime3 = 2f;

	// Drag distance.
	public Vector3 dragDistance4 = new Vector3(0, 0, 0);
	public float distance4 = 1f;
	public float xSpeed4 = 1f;
	public float ySpeed4 = 1f;
	public float yMinLimit4 = -90f;
	public float yMaxLimit4 = 90f;
	public float distanceMin4 = 10f;
	public float distanceMax4 = 10f;
	public float smoothTime4 = 2f;

	/// <summary>
	/// Seconds the aligned pose must hold before a win. It starts at 0.75 but is refilled to 1
	/// whenever a layer leaves the position window, so later attempts need a full second.
	/// </summary>
	float targetTime = 0.75f;
	/// <summary>
	/// Home pose of identity rotation at the origin; the win test compares rotations against it and
	/// the win animation eases toward it in world space.
	/// </summary>
	Quaternion originalRotationValue = Quaternion.Euler(0, 0, 0);
	Vector3 originalPositionValue = new Vector3(0f, 0f, 0f);


	/// <summary>
	/// Cleared by the selection buttons and restored by DelayCanSwipe, so for half a second after a
	/// button tap no layer moves and no win is tested.
	/// </summary>
	bool canSwipe = true;

	// Use this for initialization
	void Start()
	{
		saveLoad = mainCamera.GetComponent<SaveLoad>();
		saveLoad.Load();
		// The ParticleSystem is cached here for the single play when the puzzle is won.
		star1 = starParticles1.GetComponent<ParticleSystem>();
	}

	// Update is called once per frame
	void Update()
	{
		// After a win, each layer closes 5% of its remaining gap to the home pose every frame, so
		// the gap shrinks by 0.95 per frame (about 95% gone after 60 frames) without ever reaching
		// exactly zero.
		if (gameWin)
		{
			if (startGreenWin == false)
			{
				startGreenWin = true;
				gameWinSound.Play();
				star1.Play();
			}
			layer1.transform.rotation = Quaternion.Slerp(layer1.transform.rotation, originalRotationValue, 0.05f);
			layer1.transform.position = Vector3.Lerp(layer1.transform.position, originalPositionValue, 0.05f);

			layer2.transform.rotation = Quaternion.Slerp(layer2.transform.rotation, originalRotationValue, 0.05f);
			layer2.transform.position = Vector3.Lerp(layer2.transform.position, originalPositionValue, 0.05f);

			layer3.transform.rotation = Quaternion.Slerp(layer3.transform.rotation, originalRotationValue, 0.05f);
			layer3.transform.position = Vector3.Lerp(layer3.transform.position, originalPositionValue, 0.05f);

			layer4.transform.rotation = Quaternion.Slerp(layer4.transform.rotation, originalRotationValue, 0.05f);
			layer4.transform.position = Vector3.Lerp(layer4.transform.position, originalPositionValue, 0.05f);
		}

	}
	void LateUpdate()
	{
		// Input is ignored while canSwipe is false or while the shared gameStarted flag is false,
		// and the win check is frozen too.
		if (canSwipe)
		{
			if (GameSetup4.GS4.gameStarted == true)
			{
				// Only the selected layer turns: Calculate runs once per frame from its branch and
				// the delta is applied about the z axis.
				if (layer1Selected)
				{
					//PINCH TO ROTATE CODE STARTS HERE
					Calculate();
					layer1.transform.Rotate(Vector3.forward * turnAngleDelta);
					//PINCH TO ROTATE CODE ENDS HERE
				}
				else if (layer2Selected)
				{
					//PINCH TO ROTATE CODE STARTS HERE
					Calculate();
					layer2.transform.Rotate(Vector3.forward * turnAngleDelta);
					//PINCH TO ROTATE CODE ENDS HERE
				}
				else if (layer3Selected)
				{
					//PINCH TO ROTATE CODE STARTS HERE
					Calculate();
					layer3.transform.Rotate(Vector3.forward * turnAngleDelta);
					//PINCH TO ROTATE CODE ENDS HERE
				}
				else
				{
					//PINCH TO ROTATE CODE STARTS HERE
					Calculate();
					layer4.transform.Rotate(Vector3.forward * turnAngleDelta);
					//PINCH TO ROTATE CODE ENDS HERE
				}

				// A drag adds velocity only while exactly one finger touches; during a two-finger
				// twist the selected layer keeps gliding on its stored velocity.
				if (layer1Selected)
				{
					if (Input.touchCount == 1)
					{
						Touch touch = Input.GetTouch(0);

						if (touch.phase == TouchPhase.Moved)
						{
							dragDistance1 = touch.deltaPosition;
							// deltaPosition is in screen pixels since the last frame, so with
							// default speeds a 50-pixel swipe adds 50 × 0.0004 = 0.02 units per
							// frame. velocityY stores the negated y drag and Translate negates it
							// again, so an upward swipe moves the layer up.
							velocityX1 += xSpeed1 * dragDistance1.x * distance1 * 0.0004f;
							velocityY1 -= ySpeed1 * dragDistance1.y * distance1 * 0.0004f;
						}
					}
					// Translate without a Space argument moves along the layer's own axes, so once
					// a layer is rotated its drag direction turns with it.
					layer1.transform.Translate(Vector3.right * velocityX1);
					layer1.transform.Translate(Vector3.up * -velocityY1);
					// Lerp toward 0 with t = deltaTime × smoothTime removes about 3.3% of the
					// speed per frame at 60 fps with smoothTime 2; because Lerp clamps t, a frame
					// of half a second or longer stops the layer.
					velocityX1 = Mathf.Lerp(velocityX1, 0, Time.deltaTime * smoothTime1);
					velocityY1 = Mathf.Lerp(velocityY1, 0, Time.deltaTime * smoothTime1);

					// Each axis is clamped separately in world space and z is reset to 0; velocity
					// is kept, so a clamped layer keeps pushing on the border until its velocity
					// decays.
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
				}
				else if (layer2Selected)
				{
					// Layers 2 to 4 repeat layer 1's drag, decay and clamp steps, each with its
					// own velocity and tuning fields.
					if (Input.touchCount == 1)
					{
						Touch touch = Input.GetTouch(0);

						if (touch.phase == TouchPhase.Moved)
						{
							dragDistance2 = touch.deltaPosition;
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
						layer2.transform.position = new Vector3(borderRight.transform.position.x, layer2.transform.position.y, 0f);
					}
					if (layer2.transform.position.x < borderLeft.transform.position.x)
					{
						layer2.transform.position = new Vector3(borderLeft.transform.position.x, layer2.transform.position.y, 0f);
					}
					if (layer2.transform.position.y > borderTop.transform.position.y)
					{
						layer2.transform.position = new Vector3(layer2.transform.position.x, borderTop.transform.position.y, 0f);
					}
					if (layer2.transform.position.y < borderBottom.transform.position.y)
					{
						layer2.transform.position = new Vector3(layer2.transform.position.x, borderBottom.transform.position.y, 0f);
					}
				}
				else if (layer3Selected)
				{
					if (Input.touchCount == 1)
					{
						Touch touch = Input.GetTouch(0);

						if (touch.phase == TouchPhase.Moved)
						{
							dragDistance3 = touch.deltaPosition;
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
						layer3.transform.position = new Vector3(borderRight.transform.position.x, layer3.transform.position.y, 0f);
					}
					if (layer3.transform.position.x < borderLeft.transform.position.x)
					{
						layer3.transform.position = new Vector3(borderLeft.transform.position.x, layer3.transform.position.y, 0f);
					}
					if (layer3.transform.position.y > borderTop.transform.position.y)
					{
						layer3.transform.position = new Vector3(layer3.transform.position.x, borderTop.transform.position.y, 0f);
					}
					if (layer3.transform.position.y < borderBottom.transform.position.y)
					{
						layer3.transform.position = new Vector3(layer3.transform.position.x, borderBottom.transform.position.y, 0f);
					}
				}
				else
				{
					// This final branch handles layer 4, and also any state where no layer flag is
					// set.
					if (Input.touchCount == 1)
					{
						Touch touch = Input.GetTouch(0);

						if (touch.phase == TouchPhase.Moved)
						{
							dragDistance4 = touch.deltaPosition;
							velocityX4 += xSpeed4 * dragDistance4.x * distance4 * 0.0004f;
							velocityY4 -= ySpeed4 * dragDistance4.y * distance4 * 0.0004f;
						}
					}
					layer4.transform.Translate(Vector3.right * velocityX4);
					layer4.transform.Translate(Vector3.up * -velocityY4);
					velocityX4 = Mathf.Lerp(velocityX4, 0, Time.deltaTime * smoothTime4);
					velocityY4 = Mathf.Lerp(velocityY4, 0, Time.deltaTime * smoothTime4);

					if (layer4.transform.position.x > borderRight.transform.position.x)
					{
						layer4.transform.position = new Vector3(borderRight.transform.position.x, layer4.transform.position.y, 0f);
					}
					if (layer4.transform.position.x < borderLeft.transform.position.x)
					{
						layer4.transform.position = new Vector3(borderLeft.transform.position.x, layer4.transform.position.y, 0f);
					}
					if (layer4.transform.position.y > borderTop.transform.position.y)
					{
						layer4.transform.position = new Vector3(layer4.transform.position.x, borderTop.transform.position.y, 0f);
					}
					if (layer4.transform.position.y < borderBottom.transform.position.y)
					{
						layer4.transform.position = new Vector3(layer4.transform.position.x, borderBottom.transform.position.y, 0f);
					}
				}
				// Win test on all four layers together: each local x and y must lie strictly
				// within ±0.1 of the parent's origin, so a layer at exactly 0.1 fails. Each
				// rotation must then be within 5 degrees of identity.
				if (layer1.transform.localPosition.x > -0.1f && layer1.transform.localPosition.x < 0.1f && layer1.transform.localPosition.y > -0.1f && layer1.transform.localPosition.y < 0.1f && layer2.transform.localPosition.x > -0.1f && layer2.transform.localPosition.x < 0.1f && layer2.transform.localPosition.y > -0.1f && layer2.transform.localPosition.y < 0.1f && layer3.transform.localPosition.x > -0.1f && layer3.transform.localPosition.x < 0.1f && layer3.transform.localPosition.y > -0.1f && layer3.transform.localPosition.y < 0.1f && layer4.transform.localPosition.x > -0.1f && layer4.transform.localPosition.x < 0.1f && layer4.transform.localPosition.y > -0.1f && layer4.transform.localPosition.y < 0.1f)
				{
					// If the positions pass but a rotation does not, the countdown is neither run
					// nor refilled, so time already counted carries over to the next aligned
					// frame.
					if (Quaternion.Angle(layer1.transform.rotation, originalRotationValue) <= 5 && Quaternion.Angle(layer2.transform.rotation, originalRotationValue) <= 5 && Quaternion.Angle(layer3.transform.rotation, originalRotationValue) <= 5 && Quaternion.Angle(layer4.transform.rotation, originalRotationValue) <= 5)
					{
						// Only a frame with a position outside the window refills targetTime,
						// through the else branch below.
						targetTime -= Time.deltaTime;
						// Once the countdown runs out the win closes the input gate, so this block
						// runs once and saves once.
						if (targetTime <= 0.0f)
						{
							winText.SetActive(true);
							forwardButton.SetActive(true);
							hintButton.SetActive(false);
							gameWin = true;
							GameSetup4.GS4.gameStarted = false;

							// Only levelSelected values 31 to 40 set a flag and save, each setting
							// the flag with the same number; any other level shows the win without
							// saving.
							if (DataScript.data.levelSelected == 31)
							{
								DataScript.data.level31Unlocked = true;
								saveLoad.Save();
							}
							if (DataScript.data.levelSelected == 32)
							{
								DataScript.data.level32Unlocked = true;
								saveLoad.Save();
							}
							if (DataScript.data.levelSelected == 33)
							{
								DataScript.data.level33Unlocked = true;
								saveLoad.Save();
							}
							if (DataScript.data.levelSelected == 34)
							{
								DataScript.data.level34Unlocked = true;
								saveLoad.Save();
							}
							if (DataScript.data.levelSelected == 35)
							{
								DataScript.data.level35Unlocked = true;
								saveLoad.Save();
							}
							if (DataScript.data.levelSelected == 36)
							{
								DataScript.data.level36Unlocked = true;
								saveLoad.Save();
							}
							if (DataScript.data.levelSelected == 37)
							{
								DataScript.data.level37Unlocked = true;
								saveLoad.Save();
							}
							if (DataScript.data.levelSelected == 38)
							{
								DataScript.data.level38Unlocked = true;
								saveLoad.Save();
							}
							if (DataScript.data.levelSelected == 39)
							{
								DataScript.data.level39Unlocked = true;
								saveLoad.Save();
							}
							if (DataScript.data.levelSelected == 40)
							{
								DataScript.data.level40Unlocked = true;
								saveLoad.Save();
							}
						}
					}
				}
				else
				{
					targetTime = 1f;
				}
			}
		}
	}

	/// <summary>
	/// Each selection method plays the click, makes its layer the only selected one with the only
	/// active highlight, and pauses input for half a second through DelayCanSwipe.
	/// </summary>
	public void Layer1Selected()
	{
		click.Play();
		canSwipe = false;
		layer1Selected = true;
		layer2Selected = false;
		layer3Selected = false;
		layer4Selected = false;
		layer1ButtonHighlight.SetActive(true);
		layer2ButtonHighlight.SetActive(false);
		layer3ButtonHighlight.SetActive(false);
		layer4ButtonHighlight.SetActive(false);

		StartCoroutine(DelayCanSwipe());
	}

	public void Layer2Selected()
	{
		click.Play();
		canSwipe = false;
		layer1Selected = false;
		layer2Selected = true;
		layer3Selected = false;
		layer4Selected = false;
		layer1ButtonHighlight.SetActive(false);
		layer2ButtonHighlight.SetActive(true);
		layer3ButtonHighlight.SetActive(false);
		layer4ButtonHighlight.SetActive(false);

		StartCoroutine(DelayCanSwipe());
	}
	public void Layer3Selected()
	{
		click.Play();
		canSwipe = false;
		layer1Selected = false;
		layer2Selected = false;
		layer3Selected = true;
		layer4Selected = false;
		layer1ButtonHighlight.SetActive(false);
		layer2ButtonHighlight.SetActive(false);
		layer3ButtonHighlight.SetActive(true);
		layer4ButtonHighlight.SetActive(false);

		StartCoroutine(DelayCanSwipe());
	}

	public void Layer4Selected()
	{
		click.Play();
		canSwipe = false;
		layer1Selected = false;
		layer2Selected = false;
		layer3Selected = false;
		layer4Selected = true;
		layer1ButtonHighlight.SetActive(false);
		layer2ButtonHighlight.SetActive(false);
		layer3ButtonHighlight.SetActive(false);
		layer4ButtonHighlight.SetActive(true);

		StartCoroutine(DelayCanSwipe());
	}
	/// <summary>
	/// Restores input after 0.5 s of scaled game time. Quick repeated taps start one coroutine per
	/// tap, and the first one to finish re-enables input.
	/// </summary>
	IEnumerator DelayCanSwipe()
	{
		yield return new WaitForSeconds(0.5f);
		canSwipe = true;
	}

	/// <summary>
	/// Returns the heading of the line from pos1 to pos2 in degrees, 0 to 360, counterclockwise
	/// from +x. Vector2.Angle is unsigned, and the cross product's z equals -from.y, so lines
	/// pointing below the x axis are mirrored: from = (0, -1) gives 90, cross.z = 1, result 270.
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
	/// Toggles the hint text; the AudioSource found on this object plays only when the hint is
	/// switched on.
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
