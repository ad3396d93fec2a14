/*
 * Plays the two-layer opening animation for the first tutorial scene and handles its exit buttons.
 * Start fits the side borders to the screen edges, fades the transition panel out and starts
 * RotatePuzzles. RotatePuzzles slides layer0 and then layer1 apart, fades both planes, turns both
 * layers to no rotation and returns layer0 to the origin. It then sets gameStarted and shows
 * swipeObject. The tap handlers set loadSceneString and go through LoadNextSceneCoroutine, which
 * fades the panel in before loading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameSetupTutorial : MonoBehaviour {
	
	/// <summary>
	/// Holds the first enabled instance. A later instance replaces it only if it compares equal to
	/// null, which is the case once it has been destroyed.
	/// </summary>
	public static GameSetupTutorial GST;
	public Camera mainCamera;
	
	// bool to tell if user can start the game
	public bool gameStarted;
	public GameObject layer0;
	public GameObject layer1;
	public GameObject plane0;
	public GameObject plane1;
	public GameObject baseLayerText;
	public GameObject layer1Text;
	public GameObject swipeObject;
	public bool gameWinColorStart;
	public bool winColorStart;
	public Image transitionPanel;
	public GameObject borderRight;
	public GameObject borderLeft;
	private Quaternion targetRotation = Quaternion.Euler(0, 0, 0);
	private string loadSceneString = "MainMenu";

	void OnEnable() {
		if (GST == null) {
			GST = this;
		}
	}

	// Use this for initialization
	void Start () {
		// The camera is orthographic only during the corner conversion, so the borders sit on the
		// left and right screen edges. It is switched back to perspective right after.
		mainCamera.orthographic = true;
		Vector3 LowerLeftCameraCorner = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
		Vector3 UpperRightCameraCorner = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
		borderRight.transform.position = new Vector3(UpperRightCameraCorner.x, borderRight.transform.position.y, 0);
		borderLeft.transform.position = new Vector3(LowerLeftCameraCorner.x, borderLeft.transform.position.y, 0);
		mainCamera.orthographic = false;

		transitionPanel.CrossFadeAlpha(0.00f, 2.00f, false);

		gameWinColorStart = false;
		winColorStart = false;

		StartCoroutine(RotatePuzzles());
    }
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Positions here are fixed: layer0 goes to (-2, -0.75) and layer1 to (2, 0.75). Each slide
	/// lasts about 1.33 s at 0.75 progress per second. Progress can pass 1 by one step, so each
	/// layer is snapped to its target after its loop.
	/// </summary>
	IEnumerator RotatePuzzles() {
		baseLayerText.SetActive(true);
		float progress = 0f;
		float TimeScale = 0.75f;
		Vector3 InitialPosition = layer0.transform.position;
		Vector3 targetPosition = new Vector3(-2f, -0.75f, 0);
		while (progress <= 1f)
		{
			layer0.transform.position = Vector3.Lerp(InitialPosition, targetPosition, progress);
			progress += Time.deltaTime * TimeScale;
			yield return null;
		}
		layer0.transform.position = targetPosition;
		layer1Text.SetActive(true);

		float progress1 = 0f;
		float TimeScale1 = 0.75f;
		Vector3 InitialPosition1 = layer1.transform.position;
		Vector3 targetPosition1 = new Vector3(2f, 0.75f, 0);
		while (progress1 <= 1f)
		{
			layer1.transform.position = Vector3.Lerp(InitialPosition1, targetPosition1, progress1);
			progress1 += Time.deltaTime * TimeScale1;
			yield return null;
		}
		layer1.transform.position = targetPosition1;

		// After 0.25 s both planes start fading on their own coroutines while the layers turn
		// below.
		yield return new WaitForSeconds(0.25f);
		StartCoroutine(FadePlaneOut(plane0));
		StartCoroutine(FadePlaneOut(plane1));
		baseLayerText.SetActive(false);
		layer1Text.SetActive(false);

		float progressRotate = 0f;
		float TimeScaleRotate = 0.75f;
		Quaternion initialRotation = layer0.transform.rotation;
		Quaternion initialRotation1 = layer1.transform.rotation;
		// Both targets are the identity rotation, so both layers end unturned after about 1.33 s.
		Quaternion targetRotation1 = Quaternion.Euler(0, 0, 0);
		while (progressRotate <= 1) {
			layer0.transform.rotation = Quaternion.Slerp (initialRotation, targetRotation, progressRotate);
			layer1.transform.rotation = Quaternion.Slerp (initialRotation1, targetRotation1, progressRotate);
			progressRotate += Time.deltaTime * TimeScaleRotate;
		yield return null;
		}
		layer0.transform.rotation = targetRotation;
		layer1.transform.rotation = targetRotation1;

		float progress2 = 0f;
		float TimeScale2 = 1.0f;
		Vector3 InitialPosition2 = layer0.transform.position;
		Vector3 targetPosition2 = new Vector3(0, 0, 0);
		while (progress2 <= 1f)
		{
			layer0.transform.position = Vector3.Lerp(InitialPosition2, targetPosition2, progress2);
			progress2 += Time.deltaTime * TimeScale2;
			yield return null;
		}
		layer0.transform.position = targetPosition2;
		// swipeObject appears only once the layers are in place and gameStarted is true.
		gameStarted = true;
		swipeObject.SetActive(true);
	}

	public void TapHomeButton() {
		GetComponent<AudioSource>().Play();
		loadSceneString = "MainMenu";
		StartCoroutine(LoadNextSceneCoroutine());
	}

	public void TapForwardButton() {
		GetComponent<AudioSource>().Play();
		// The forward button leads to GameScene2 rather than to a menu.
		loadSceneString = "GameScene2";
		StartCoroutine(LoadNextSceneCoroutine());
	}

	IEnumerator LoadNextSceneCoroutine() {
		// Starts the panel nearly clear and fades it to opaque over 0.25 s, the same time that
		// passes before the scene loads.
		transitionPanel.canvasRenderer.SetAlpha(0.01f);
		transitionPanel.CrossFadeAlpha(1.00f, 0.25f, false);
		yield return new WaitForSeconds(0.25f);
		SceneManager.LoadScene(loadSceneString);
	}

	/// <summary>
	/// Alpha jumps to 0.2 and drops by 0.25 per second, so each plane is gone in about 0.8 s.
	/// .material gives this renderer its own material instance.
	/// </summary>
	IEnumerator FadePlaneOut(GameObject plane) {
		MeshRenderer puzzleMesh = plane.GetComponent<MeshRenderer>();
		Color color = puzzleMesh.material.color;
		color.a = 0.2f;
		puzzleMesh.material.color = color;
		while (color.a > 0f) {
			color.a -= 0.25f * Time.deltaTime;
			puzzleMesh.material.color = color;
			yield return null;
		}
	}
}
