/*
 * Caches the button-click sound, its audio source and the map handler's stage when started; the
 * confirmation entry point takes a fleet mission type.
 */
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using LitJson;

public class Confirm : UnityEngine.MonoBehaviour 
{
	
	private UnityEngine.AudioSource aSource;
	private UnityEngine.AudioClip guiSound;	
	
	private Stage stage;
	/// <summary>
	/// The parameter of ShowConfirm has the same name and hides this field inside that method.
	/// </summary>
	private FleetMissionController.FleetMissionType MisssionType;
	
	void Start ()
	{
		aSource = UnityEngine.GameObject.Find("SoundForButtons").GetComponent<UnityEngine.AudioSource>();
		guiSound = UnityEngine.GameObject.Find("FlashGUI").GetComponent<MainMovieClipBehaviour>().buttonClick;
		stage = GetComponent<MapHandlerScript>().stage;
	}
	
	public void ShowConfirm(FleetMissionController.FleetMissionType MisssionType)
	{
		
	}
	void Update ()
	{
	
	}
}
