/*
 * Runs the artwork viewing scene. Start loads saved data through the SaveLoad component on
 * mainCamera and fades the transition panel out. The back, home and extras buttons each set
 * loadSceneString and reuse LoadNextSceneCoroutine, which fades the panel in before loading
 * LevelMenu, MainMenu or ExtrasMenu. The share button captures the current screen to a PNG file
 * and passes it to NativeShare with a subject and a message.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ImageSceneManager : MonoBehaviour {
	public Camera mainCamera;
	private SaveLoad saveLoad;
	public Image transitionPanel;
	public GameObject homeButton;
	public GameObject extrasButton;
	public Image homeImage;
	public Image extrasImage;
	public Texture2D puzzleImage1;
	public Texture2D puzzleImage2;
	public Texture2D puzzleImage3;
	public Texture2D puzzleImage4;
	public Texture2D puzzleImage5;
	public Texture2D puzzleImage6;
	public Texture2D puzzleImage7;
	public Texture2D puzzleImage8;
	public Texture2D puzzleImage9;
	public Texture2D puzzleImage10;
	public Texture2D puzzleImage11;
	public Texture2D puzzleImage12;
	public Texture2D puzzleImage13;
	public Texture2D puzzleImage14;
	public Texture2D puzzleImage15;
	public Texture2D puzzleImage16;
	public Texture2D puzzleImage17;
	public Texture2D puzzleImage18;
	public Texture2D puzzleImage19;
	public Texture2D puzzleImage20;
	public Texture2D puzzleImage21;
	public Texture2D puzzleImage22;
	public Texture2D puzzleImage23;
	public Texture2D puzzleImage24;
	public Texture2D puzzleImage25;
	public Texture2D puzzleImage26;
	public Texture2D puzzleImage27;
	public Texture2D puzzleImage28;
	public Texture2D puzzleImage29;
	public Texture2D puzzleImage30;
	public Texture2D puzzleImage31;
	public Texture2D puzzleImage32;
	public Texture2D puzzleImage33;
	public Texture2D puzzleImage34;
	public Texture2D puzzleImage35;
	public Texture2D puzzleImage36;
	public Texture2D puzzleImage37;
	public Texture2D puzzleImage38;
	public Texture2D puzzleImage39;
	public Texture2D puzzleImage40;
	/// <summary>
	/// Scene to load after the fade. Each button handler sets it before it starts the coroutine.
	/// </summary>
	private string loadSceneString = "LevelMenu";

	// Use this for initialization
	void Start () {
		saveLoad = mainCamera.GetComponent<SaveLoad>();
		saveLoad.Load();

		transitionPanel.CrossFadeAlpha(0.00f, 2.00f, false);
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void TapBackButton() {
		loadSceneString = "LevelMenu";
		GetComponent<AudioSource>().Play();
		StartCoroutine(LoadNextSceneCoroutine());
	}
	
	public void TapShareButton() {
		GetComponent<AudioSource>().Play();
		StartCoroutine (TakeSSAndShare ());
	}

	// share button
	private IEnumerator TakeSSAndShare () {
		// Waiting for the end of the frame lets ReadPixels copy the finished frame.
		yield return new WaitForEndOfFrame ();

		// The texture is RGB24 without mipmaps, and the whole screen is copied into it from its
		// lower-left corner.
		Texture2D ss = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, false);
		ss.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
		ss.Apply ();

		// The file has a fixed name in the app's temporary cache folder, so each share overwrites
		// the previous file.
		string filePath = Path.Combine (Application.temporaryCachePath, "shared img.png");
		File.WriteAllBytes (filePath, ss.EncodeToPNG ());

		// To avoid memory leaks
		Destroy (ss);

		// Shares the saved file path with a subject line and a message. The texture was already
		// destroyed because the PNG is on disk.
		new NativeShare ()
			.AddFile (filePath)
			.SetSubject ("Layer Up Artwork")
			.SetText ("I collected new artwork in Layer Up.  A unique 'stained glass' art puzzle!  Download now on the AppStore: https://apps.apple.com/us/app/layer-up/idAPP_STORE_ID?mt=8  GooglePlay: https://play.google.com/store/apps/details?id=com.alvafen.layerup")
			.Share ();
	}
	
	public void TapHomeButton() {
		loadSceneString = "MainMenu";
		GetComponent<AudioSource>().Play();
		StartCoroutine(LoadNextSceneCoroutine());
	}

	public void TapExtrasButton() {
		loadSceneString = "ExtrasMenu";
		GetComponent<AudioSource>().Play();
		StartCoroutine(LoadNextSceneCoroutine());
	}

	/// <summary>
	/// Starts the panel nearly clear, fades it to opaque over 0.25 s, and loads the chosen scene
	/// once that time has passed.
	/// </summary>
	IEnumerator LoadNextSceneCoroutine() {
		transitionPanel.canvasRenderer.SetAlpha(0.01f);
		transitionPanel.CrossFadeAlpha(1.00f, 0.25f, false);
		yield return new WaitForSeconds(0.25f);
		SceneManager.LoadScene(loadSceneString);
	}
}
