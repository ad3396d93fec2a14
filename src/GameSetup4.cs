/*
 * Runs the opening animation for levels 31 to 40 and the buttons that leave the scene. Start fits
 * the side borders to the screen edges, fades the transition panel out, loads saved data and,
 * keyed on DataScript.data.levelSelected, starts RotatePuzzles with that level's fourteen layout
 * numbers. RotatePuzzles slides the five layers one after another into spread-out spots and fades
 * the five planes. It then turns the layers to their angles together, brings layer0 back to the
 * origin and sets gameStarted. The tap handlers store a scene name in loadSceneString and start
 * LoadNextSceneCoroutine, which fades the panel in before loading that scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameSetup4 : MonoBehaviour {

	/// <summary>
	/// Static handle to the first enabled instance. OnEnable fills it only while it compares equal
	/// to null, and Unity's overloaded == treats a destroyed object as null, so an instance in a
	/// reloaded scene takes over.
	/// </summary>
	public static GameSetup4 GS4;
	public Camera mainCamera;
	private SaveLoad saveLoad;

	// bool to tell if user can start the game
	public bool gameStarted;
	public GameObject layer0;
	public GameObject layer1;
	public GameObject layer2;
	public GameObject layer3;
	public GameObject layer4;
	public GameObject plane0;
	public GameObject plane1;
	public GameObject plane2;
	public GameObject plane3;
	public GameObject plane4;
	public GameObject baseLayerText;
	public GameObject layer1Text;
	public GameObject layer2Text;
	public GameObject layer3Text;
	public GameObject layer4Text;
	public bool gameWinColorStart;
	public bool winColorStart;
	public Image transitionPanel;
	public GameObject borderRight;
	public GameObject borderLeft;
	/// <summary>
	/// Identity rotation. layer0 always turns back to it, while layers 1 to 4 get the angles passed
	/// to RotatePuzzles.
	/// </summary>
	private Quaternion targetRotation = Quaternion.Euler(0, 0, 0);
	/// <summary>
	/// LoadNextSceneCoroutine reads this after its 0.25 s fade, so a second tap within that window
	/// changes the destination.
	/// </summary>
	private string loadSceneString = "MainMenu";

	void OnEnable() {
		if (GS4 == null) {
			GS4 = this;
		}
	}

	// Use this for initialization
	void Start () {
		// mainCamera is orthographic only while the screen corners are converted to world points,
		// so the borders land on the view's left and right edges at z 0. It is switched back to
		// perspective right after.
		mainCamera.orthographic = true;
		Vector3 LowerLeftCameraCorner = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
		Vector3 UpperRightCameraCorner = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
		borderRight.transform.position = new Vector3(UpperRightCameraCorner.x, borderRight.transform.position.y, 0);
		borderLeft.transform.position = new Vector3(LowerLeftCameraCorner.x, borderLeft.transform.position.y, 0);
		mainCamera.orthographic = false;

		// Fades the panel to fully clear over 2 seconds of scaled time.
		transitionPanel.CrossFadeAlpha(0.00f, 2.00f, false);

		saveLoad = mainCamera.GetComponent<SaveLoad>();
		// Saved data is loaded before levelSelected is read below.
		saveLoad.Load();

		gameWinColorStart = false;
		winColorStart = false;

		// Each level from 31 to 40 has its own layout, and any other value starts no animation, so
		// gameStarted stays false. For level 31, layer0 goes to (0, -3), layer1 to (3, -0.5)
		// turned -160°, layer2 to (3, 0.5) turned 55°, and so on.
		if (DataScript.data.levelSelected == 31) {
			StartCoroutine(RotatePuzzles(0f, -3f, 3f, -0.5f, -160f, 3f, 0.5f, 55f, -1f, 1.5f, 44f, -2f, 3f, -120f));
		}
		if (DataScript.data.levelSelected == 32) {
			iOSReviewRequest.Request();
			StartCoroutine(RotatePuzzles(-1.5f, -3f, -2f, -1f, 88f, 2f, 0f, -45f, 3f, 1.5f, -177f, 2f, 2.5f, -155f));
		}
		if (DataScript.data.levelSelected == 33) {
			StartCoroutine(RotatePuzzles(1.5f, -3f, -2f, -1f, 133f, 3f, 0f, 66f, 1f, 1f, -10f, -1f, 3f, 55f));
		}
		if (DataScript.data.levelSelected == 34) {
			StartCoroutine(RotatePuzzles(1.5f, -3f, -2f, -1f, 133f, 3f, 0.5f, 85f, 1.5f, 1.5f, -110f, 2f, 3f, 160f));
		}
		if (DataScript.data.levelSelected == 35) {
			StartCoroutine(RotatePuzzles(0f, -2.8f, 3f, -0.5f, 85f, 2f, 1f, -180f, -0.5f, 2f, 170f, -2f, 3f, 66f));
		}
		if (DataScript.data.levelSelected == 36) {
			StartCoroutine(RotatePuzzles(-1f, -2.2f, -1.5f, -1f, 120f, 2f, 0.5f, 77f, 3f, 1.5f, 66f, 0.5f, 3f, -150f));
		}
		if (DataScript.data.levelSelected == 37) {
			StartCoroutine(RotatePuzzles(1f, -3f, 2.5f, -0.5f, 77f, -2f, 0.5f, -120f, 3f, 1.5f, 88f, 1f, 3f, -66f));
		}
		if (DataScript.data.levelSelected == 38) {
			StartCoroutine(RotatePuzzles(1f, -2.7f, -2f, -1f, 77f, 1.5f, -0.5f, -160f, 3f, 1f, 90f, -2f, 2f, -90f));
		}
		if (DataScript.data.levelSelected == 39) {
			StartCoroutine(RotatePuzzles(1.5f, -2.5f, 2.5f, -0.3f, 110f, -2f, 0.5f, 170f, 3f, 1.5f, 55f, 1f, 3f, -120f));
		}
		if (DataScript.data.levelSelected == 40) {
			StartCoroutine(RotatePuzzles(2f, -3f, 1.5f, -0.5f, 60f, -1f, 0f, -60f, 2f, 1.5f, 170f, 3f, 3f, -170f));
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Arguments are x0 and y0 for layer0, then x, y and z-angle for each of layers 1 to 4. Each
	/// slide adds deltaTime × 0.75 to progress, so it lasts about 1.33 s, or about 107 frames at 80
	/// fps. Progress can pass 1 by one step, so each layer is snapped to its exact target after its
	/// loop.
	/// </summary>
	IEnumerator RotatePuzzles(float x0, float y0, float x1, float y1, float rz1, float x2, float y2, float rz2, float x3, float y3, float rz3, float x4, float y4, float rz4) {
		baseLayerText.SetActive(true);
		float progress = 0f;
		float TimeScale = 0.75f;
		Vector3 InitialPosition = layer0.transform.position;
		Vector3 targetPosition = new Vector3(x0, y0, 0);
		while (progress <= 1f)
		{
			layer0.transform.position = Vector3.Lerp(InitialPosition, targetPosition, progress);
			progress += Time.deltaTime * TimeScale;
			yield return null;
		}
		layer0.transform.position = targetPosition;
		// Each label is shown when the previous layer arrives, as the next layer starts to move.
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
		layer4Text.SetActive(true);

		float progress4 = 0f;
		float TimeScale4 = 0.75f;
		Vector3 InitialPosition4 = layer4.transform.position;
		Vector3 targetPosition4 = new Vector3(x4, y4, 0);
		while (progress4 <= 1f)
		{
			layer4.transform.position = Vector3.Lerp(InitialPosition4, targetPosition4, progress4);
			progress4 += Time.deltaTime * TimeScale4;
			yield return null;
		}
		layer4.transform.position = targetPosition4;

		// After a 0.25 s pause each plane fades on its own coroutine, so the fades run while the
		// layers turn below.
		yield return new WaitForSeconds(0.25f);
		StartCoroutine(FadePlaneOut(plane0));
		StartCoroutine(FadePlaneOut(plane1));
		StartCoroutine(FadePlaneOut(plane2));
		StartCoroutine(FadePlaneOut(plane3));
		StartCoroutine(FadePlaneOut(plane4));
		baseLayerText.SetActive(false);
		layer1Text.SetActive(false);
		layer2Text.SetActive(false);
		layer3Text.SetActive(false);
		layer4Text.SetActive(false);

		float progressRotate = 0f;
		float TimeScaleRotate = 0.75f;
		Quaternion initialRotation = layer0.transform.rotation;
		Quaternion initialRotation1 = layer1.transform.rotation;
		Quaternion initialRotation2 = layer2.transform.rotation;
		Quaternion initialRotation3 = layer3.transform.rotation;
		Quaternion initialRotation4 = layer4.transform.rotation;
		// Slerp takes the shorter arc between a layer's current rotation and its target, so no
		// turn exceeds 180°.
		Quaternion targetRotation1 = Quaternion.Euler(0, 0, rz1);
		Quaternion targetRotation2 = Quaternion.Euler(0, 0, rz2);
		Quaternion targetRotation3 = Quaternion.Euler(0, 0, rz3);
		Quaternion targetRotation4 = Quaternion.Euler(0, 0, rz4);
		// All five layers share one progress value, so they turn together in about 1.33 s.
		while (progressRotate <= 1) {
			layer0.transform.rotation = Quaternion.Slerp (initialRotation, targetRotation, progressRotate);
			layer1.transform.rotation = Quaternion.Slerp (initialRotation1, targetRotation1, progressRotate);
			layer2.transform.rotation = Quaternion.Slerp (initialRotation2, targetRotation2, progressRotate);
			layer3.transform.rotation = Quaternion.Slerp (initialRotation3, targetRotation3, progressRotate);
			layer4.transform.rotation = Quaternion.Slerp (initialRotation4, targetRotation4, progressRotate);
			progressRotate += Time.deltaTime * TimeScaleRotate;
			yield return null;
		}
		layer0.transform.rotation = targetRotation;
		layer1.transform.rotation = targetRotation1;
		layer2.transform.rotation = targetRotation2;
		layer3.transform.rotation = targetRotation3;
		layer4.transform.rotation = targetRotation4;

		float progress5 = 0f;
		float TimeScale5 = 1.0f;
		// layer0 returns to the origin at TimeScale 1, which takes about 1 s. gameStarted is set
		// only after this last phase ends.
		Vector3 InitialPosition5 = layer0.transform.position;
		Vector3 targetPosition5 = new Vector3(0, 0, 0);
		while (progress5 <= 1f)
		{
			layer0.transform.position = Vector3.Lerp(InitialPosition5, targetPosition5, progress5);
			progress5 += Time.deltaTime * TimeScale5;
			yield return null;
		}
		layer0.transform.position = targetPosition5;
		gameStarted = true;
	}

	/// <summary>
	/// Plays the click on this object's AudioSource, then leaves for MainMenu through the fade.
	/// TapForwardButton does the same for LevelMenu.
	/// </summary>
	public void TapHomeButton() {
		GetComponent<AudioSource>().Play();
		loadSceneString = "MainMenu";
		StartCoroutine(LoadNextSceneCoroutine());
	}

	public void TapForwardButton() {
		GetComponent<AudioSource>().Play();
		loadSceneString = "LevelMenu";
		StartCoroutine(LoadNextSceneCoroutine());
	}

	IEnumerator LoadNextSceneCoroutine() {
		// The panel starts nearly clear and fades to opaque over 0.25 s. The wait matches that
		// time, so the scene loads once the screen is covered.
		transitionPanel.canvasRenderer.SetAlpha(0.01f);
		transitionPanel.CrossFadeAlpha(1.00f, 0.25f, false);
		yield return new WaitForSeconds(0.25f);
		SceneManager.LoadScene(loadSceneString);
	}

	/// <summary>
	/// Sets the plane's alpha to 0.2 at once, then lowers it by 0.25 per second, so the fade ends
	/// at or just below zero after about 0.8 s. Reading .material gives this renderer its own
	/// material instance, so only this plane changes.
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
