// The start: the "Tutor" scene, the tutorial of TutorialFlashController on a small base of scene-placed buildings.
using UnityEngine;
using pumpkin.display;

public static class TutorScene
{
	public const string Name = "Tutor";

	/// <summary>
	/// CameraFly, whose Start (tutor) calls TutorialFlashController's startArkGUI, starts after the BugFix
	/// that TutorialFlashController invokes 0.01 s after its own Start has hidden every menu.
	/// </summary>
	public static void Build()
	{
		Make.SoundObject("SoundForButtons", null);
		Make.SoundObject("SoundForGui", null);

		// The buildings the tutorial finds by name (ResBase2, ResBase3 and ResearchLab are hidden at its Start).
		GameObject container = Make.Obj("InteractiveObjects", null);
		string[] names = { "Mothership", "ResBase", "ResBase2", "ResBase3", "EnergyBase", "ResearchLab" };
		for (int i = 0; i < names.Length; i++)
		{
			float angle = i * 2f * Mathf.PI / names.Length;
			GameObject building = i == 0 ? Make.Obj(names[i], container)
				: Make.Obj(names[i], container, 3f * Mathf.Cos(angle), 0f, 3f * Mathf.Sin(angle));
			Make.BuildUpgrade(building);
		}

		GameObject cam = Make.MainCamera(0f, 2f, -5f);

		// The tutorial's speech bubbles.
		GameObject speech = Make.Obj("AnimatedText", cam);
		speech.AddComponent<AnimatedTextScript>();

		GameObject tutorial = Make.Obj("TutorialFlashController", null);
		tutorial.AddComponent<InteractiveMovieClipBehaviour>();
		TutorialFlashController controller = tutorial.AddComponent<TutorialFlashController>();
		controller.cameraOverlayHandler = speech;
		controller.buttonClick = Make.Sound("buttonClick");
		controller.openMenu = Make.Sound("openMenu");
		controller.upgradeButton = Make.Sound("upgradeButton");

		// The tutorial's quick menu, switched on by CameraFly.Start.
		GameObject quick = Make.Obj("QuickMenuForTutorial", cam);
		quick.AddComponent<MovieClipOverlayCameraBehaviour>();
		QuickMenuForTutorialScript quickMenu = quick.AddComponent<QuickMenuForTutorialScript>();
		quickMenu.buttonClick = Make.Sound("buttonClick");
		quickMenu.enabled = false;

		CameraFly fly = cam.AddComponent<CameraFly>();
		fly.tutor = true;
		fly.InteractiveObjectsContainer = container;
		fly.flyTime = 2f;
		fly.orbitRadius = 5f;
		fly.sensivityZoom = 5f;
		fly.enabled = false;
		cam.AddComponent<EnableLater>().target = fly;
	}

	/// <summary>
	/// Enables its target two frames after the scene starts.
	/// </summary>
	public class EnableLater : MonoBehaviour
	{
		public Behaviour target;

		void Start()
		{
			Invoke("Enable", 0.05f);
		}

		void Enable()
		{
			target.enabled = true;
		}
	}
}
