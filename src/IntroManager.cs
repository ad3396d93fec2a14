using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using Random = UnityEngine.Random;

public class IntroManager : MonoBehaviour
{
    /// <summary>
    /// mainCamera is not read anywhere in this class.
    /// </summary>
    public Camera mainCamera;
    public GameObject layer0;
    public GameObject layer1;
    public GameObject layer2;
    public GameObject layer3;

    public GameObject plane0;
    public GameObject plane1;
    public GameObject plane2;
    public GameObject plane3;

    ParticleSystem star1;
    public GameObject starParticles1;


    /// <summary>
    /// The identity rotation is the upright pose every layer turns to.
    /// </summary>
    private Quaternion targetRotation = Quaternion.Euler(0, 0, 0);

    // Start is called before the first frame update
    void Start()
    {
      // starParticles1 must carry a ParticleSystem, or the burst step fails.
      star1 = starParticles1.GetComponent<ParticleSystem>();

      StartCoroutine(RotatePuzzles());
    }

    void Update() {
    }

    private IEnumerator RotatePuzzles()
    {
      float progress = 0f;
      float TimeScale = 0.75f;

      // The start is captured once, so the lerp moves at a steady speed from a fixed point.
      // Reading the live position every frame would make it ease out instead.
      var InitialPosition = layer0.transform.position;
      Vector3 targetPosition = new Vector3(2f, -1.5f, 0);

      // Progress rises by 0.75 per second, so each slide takes about 1.33 s. The loop stops once
      // progress passes 1, so the last frame it draws can sit just short of the target. That is
      // why the position is set exactly afterwards.
      while (progress <= 1f)
      {
          // Lerp from initial position to the target position
          layer0.transform.position = Vector3.Lerp(InitialPosition, targetPosition, progress);

          // Increment progress based on time
          progress += Time.deltaTime * TimeScale;
          yield return null;
      }

      // Ensure the layer is exactly at the target position when progress is close to 1
      layer0.transform.position = targetPosition;

      float progress1 = 0f;
      float TimeScale1 = 0.75f;

      var InitialPosition1 = layer1.transform.position;
      Vector3 targetPosition1 = new Vector3(1f, 0.5f, 0);

      while (progress1 <= 1f)
      {
          // Lerp from initial position to the target position
          layer1.transform.position = Vector3.Lerp(InitialPosition1, targetPosition1, progress1);

          // Increment progress based on time
          progress1 += Time.deltaTime * TimeScale1;
          yield return null;
      }

      // Ensure the layer is exactly at the target position when progress is close to 1
      layer1.transform.position = targetPosition1;

      float progress2 = 0f;
      float TimeScale2 = 0.75f;

      var InitialPosition2 = layer2.transform.position;
      Vector3 targetPosition2 = new Vector3(-1, 1f, 0);

      while (progress2 <= 1f)
      {
          // Lerp from initial position to the target position
          layer2.transform.position = Vector3.Lerp(InitialPosition2, targetPosition2, progress2);

          // Increment progress based on time
          progress2 += Time.deltaTime * TimeScale2;
          yield return null;
      }

      // Ensure the layer is exactly at the target position when progress is close to 1
      layer2.transform.position = targetPosition2;

      float progress3 = 0f;
      float TimeScale3 = 0.75f;

      var InitialPosition3 = layer3.transform.position;
      Vector3 targetPosition3 = new Vector3(-2f, 2.5f, 0);

      while (progress3 <= 1f)
      {
          // Lerp from initial position to the target position
          layer3.transform.position = Vector3.Lerp(InitialPosition3, targetPosition3, progress3);

          // Increment progress based on time
          progress3 += Time.deltaTime * TimeScale3;
          yield return null;
      }

      // Ensure the layer is exactly at the target position when progress is close to 1
      layer3.transform.position = targetPosition3;

      // This short pause separates the last slide from the fade and rotation phase.
      yield return new WaitForSeconds(0.25f);

      // These fades are started without being yielded on. They run alongside the rotation below,
      // not before it.
      StartCoroutine(FadePlaneOut(plane0));
      StartCoroutine(FadePlaneOut(plane1));
      StartCoroutine(FadePlaneOut(plane2));
      StartCoroutine (FadePlaneOut(plane3));

      float progressRotate = 0f;
      float TimeScaleRotate = 0.75f;

      // Store initial rotation for Layer 0
      Quaternion initialRotation = layer0.transform.rotation;

      Quaternion initialRotation1 = layer1.transform.rotation;
      Quaternion initialRotation2 = layer2.transform.rotation;
      Quaternion initialRotation3 = layer3.transform.rotation;

      // One shared progress value turns all four layers together, which takes about 1.33 s.
      while (progressRotate <= 1f)
      {
          // Lerp from initial rotation to the target rotation
          layer0.transform.rotation= Quaternion.Slerp(initialRotation, targetRotation, progressRotate);
          layer1.transform.rotation = Quaternion.Slerp(initialRotation1, targetRotation, progressRotate);
          layer2.transform.rotation = Quaternion.Slerp(initialRotation2, targetRotation, progressRotate);
          layer3.transform.rotation = Quaternion.Slerp(initialRotation3, targetRotation, progressRotate);


          // Increment progress based on time
          progressRotate += Time.deltaTime * TimeScaleRotate;
          yield return null;
      }

      // Ensure the object is exactly at the target rotation when progress is close to 1
      layer0.transform.rotation = targetRotation;
      layer1.transform.rotation = targetRotation;
      layer2.transform.rotation = targetRotation;
      layer3.transform.rotation = targetRotation;


      float progress4 = 0f;
      float TimeScale4 = 0.5f;

      // The merge starts from wherever the slides and rotation left each layer.
      var InitialPosition4 = layer0.transform.position;
      var InitialPosition5 = layer1.transform.position;
      var InitialPosition6 = layer2.transform.position;
      var InitialPosition7 = layer3.transform.position;
      Vector3 targetPosition4 = new Vector3(0f, 0f, 0);

      // The merge runs at 0.5 per second, so it takes about 2 s.
      while (progress4 <= 1f)
      {
          // Lerp from initial position to the target position
          layer0.transform.position = Vector3.Lerp(InitialPosition4, targetPosition4, progress4);
          layer1.transform.position = Vector3.Lerp(InitialPosition5, targetPosition4, progress4);
          layer2.transform.position = Vector3.Lerp(InitialPosition6, targetPosition4, progress4);
          layer3.transform.position = Vector3.Lerp(InitialPosition7, targetPosition4, progress4);

          // Increment progress based on time
          progress4 += Time.deltaTime * TimeScale4;
          yield return null;
      }

      // Ensure the layers are exactly at the target position when progress is close to 1
      layer0.transform.position = targetPosition4;
      layer1.transform.position = targetPosition4;
      layer2.transform.position = targetPosition4;
      layer3.transform.position = targetPosition4;

      // The burst starts 0.1 s after the merge. The 1 s wait after it lets the burst show before
      // the layers leave.
      yield return new WaitForSeconds(0.1f);

      star1.Play();

      yield return new WaitForSeconds(1f);

      float progress5 = 0f;
      float TimeScale5 = 0.85f;

      // The start points are captured again after the merge, so the exit slide begins from the
      // centre.
      InitialPosition4 = layer0.transform.position;
      InitialPosition5 = layer1.transform.position;
      InitialPosition6 = layer2.transform.position;
      InitialPosition7 = layer3.transform.position;
      // Every layer heads to the same point off to the right. At 0.85 per second this takes about
      // 1.18 s.
      Vector3 targetPosition5 = new Vector3(5f, 0, 0);

      while (progress5 <= 1f)
      {
          // Lerp from initial position to the target position
          layer0.transform.position = Vector3.Lerp(InitialPosition4, targetPosition5, progress5);
          layer1.transform.position = Vector3.Lerp(InitialPosition5, targetPosition5, progress5);
          layer2.transform.position = Vector3.Lerp(InitialPosition6, targetPosition5, progress5);
          layer3.transform.position = Vector3.Lerp(InitialPosition7, targetPosition5, progress5);

          // Increment progress based on time
          progress5 += Time.deltaTime * TimeScale5;
          yield return null;
      }

      // Ensure the layer is exactly at the target position when progress is close to 1
      layer0.transform.position = targetPosition5;
      layer1.transform.position = targetPosition5;
      layer2.transform.position = targetPosition5;
      layer3.transform.position = targetPosition5;

      // Loading a scene this way replaces the current one. This object and its coroutines end with
      // it, so nothing after this line would run.
      SceneManager.LoadScene("MainMenu");

  }

  private IEnumerator FadePlaneOut(GameObject plane) {

    // The plane needs a MeshRenderer. The .material property gives this renderer its own material
    // copy, so other objects using the same material are not faded.
    var puzzleMesh = plane.GetComponent<MeshRenderer>();
    var color = puzzleMesh.material.color;

    // Alpha is forced to 0.2 whatever the material had. At 0.25 per second the fade lasts about
    // 0.8 s. The loop ends on the first frame alpha reaches or passes 0.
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
