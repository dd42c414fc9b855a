/*
 * Runs a slow-motion charge-and-fire sequence for a super cannon aimed at the enemy bomber.
 * StartCannon schedules five charge phases. Each phase slows time, darkens the screen, locks
 * camera rotation, shows an arrow and enables a click. A click that hits the mask fires through
 * BoomAndShake, and OffLoad then restores normal time and counts the shot. hidePiu runs three
 * seconds later and either re-arms the effect or retires the turret after the fifth shot.
 */
using pumpkin.display;
using UnityEngine;

	public class boomAndSlow : MonoBehaviour
	{
	public PlasmaDemoShot2 superCannon = null;
	public GameObject LoadEffect = null;
	public GameObject container;
	public LayerMask mask;
	bool canBoom;
	public float Time1;
	public float Time2;
	public float Time3;
	public float Time4;
	public float Time5;
	int counter;
	bool slow = false;
	GameObject targetForAll;
	public InteractiveMovieClipBehaviour arrowStage;
	Stage stageForArrow;
	MovieClip arrow;
	public GUITexture darkGUI;
	Color darkColor;
		
		public void StartCannon ()
		{
			stageForArrow = arrowStage.stage;
			arrow = new MovieClip("FlashGUI/animationSources/battle.swf:Arrows");
			arrow.scaleX = 1;
			arrow.scaleY = 1;
			arrow.gotoAndStop(1);
			// This depends on the scene hierarchy EnemyFleet/Bomber1(Clone)/model existing when
			// StartCannon runs.
			targetForAll = GameObject.Find("EnemyFleet").transform.FindChild("Bomber1(Clone)").transform.FindChild("model").gameObject;
			superCannon.transform.parent.GetComponent<plasmaTurret>().mainTarget = targetForAll.transform.parent.gameObject;
			counter = 0;
			LoadEffect.SetActive(true);
			// Invoke runs in scaled time, so the later phases are delayed while time is slowed.
			Invoke("ChargeAndSlowTime", Time1);
			Invoke("ChargeAndSlowTime", Time2);
			Invoke("ChargeAndSlowTime", Time3);
			Invoke("ChargeAndSlowTime", Time4);
			Invoke("ChargeAndSlowTime", Time5);
		}
	
	void Update ()
	{
		// G and H trigger the charge and the shot directly from the keyboard.
		if (Input.GetKeyDown(KeyCode.G)) {
				ChargeAndSlowTime();
		}
		if (Input.GetKeyDown(KeyCode.H)) {
				BoomAndShake();
		}
		if (Input.GetMouseButtonDown(0) && canBoom) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 1000f, mask)) {
				BoomAndShake();
			}
		}
	}
	
	void FixedUpdate ()
	{
		if (slow) {
			if (Time.timeScale > 0.03f) {
				// Time scale eases toward zero and snaps to 0.01 once it falls below 0.03, so the
				// game slows almost to a stop without pausing.
				Time.timeScale = Mathf.Lerp(Time.timeScale, 0, Time.fixedDeltaTime * 10);
			} else {
				Time.timeScale = 0.01f;
			}
			// OffLoad sets once to true, so the overlay fades in only during the first charge.
			if (!once) {
				darkColor.a = Mathf.Lerp(darkColor.a, 0.4f, Time.fixedDeltaTime * 10);
				darkGUI.color = darkColor;
			}
		}
	}

		bool once;

	public void ChargeAndSlowTime ()
	{
		slow = true;
		darkColor.a = 0;
		darkGUI.color = darkColor;
		Camera.main.GetComponent<battleAnim>().canRotate = false;
		stageForArrow.addChild(arrow);
		arrow.gotoAndPlay(1);
		canBoom = true;
	}
	
	void hidePiu ()
	{
		// The counter rises in OffLoad, so this re-arms the effect after shots one to four. After
		// the fifth shot the turret's alive flag is cleared instead.
		if (counter < 5) {
			LoadEffect.SetActive(true);
		} else {
			superCannon.transform.parent.GetComponent<plasmaTurret>().alive = false;
		}
		superCannon.edge.GetComponent<ParticleSystem>().Clear();
		superCannon.edge.SetActive(false);
	}

	public void BoomAndShake ()
	{
		canBoom = false;
		superCannon.transform.FindChild("pulse_bea0").animation.Play("pulseCannonBack");
		OffLoad();
		container.SetActive(false);
		superCannon.target = targetForAll.transform;
		
		superCannon.Shot();
		Camera.main.animation.Stop();
		Camera.main.animation.Play("Wave Animation", PlayMode.StopAll);
		GameObject audioForMeForBoom = GameObject.Find("SoundForBOOM");
		audioForMeForBoom.audio.PlayOneShot(audioForMeForBoom.GetComponent<audioListGUI>().boom);
		// OffLoad has already incremented counter here, so the first shot logs attack_press_x1.
		FlurryAnalytics.Instance().LogEvent("attack_press_x" + counter.ToString());
	}

	void OffLoad ()
	{
		slow = false;
		once = true;
		Camera.main.GetComponent<battleAnim>().canRotate = true;
		darkColor.a = 0;
		darkGUI.color = darkColor;
		counter++;
		Time.timeScale = 1;
		stageForArrow.removeChild(arrow);
		arrow.gotoAndStop(1);
		canBoom = false;
		LoadEffect.transform.GetComponentInChildren<ParticleSystem>().Clear();
		LoadEffect.SetActive(false);
		// Invoke runs at time scale 1 because the line above restored it, so the delay is three
		// real seconds.
		Invoke("hidePiu", 3f);
	}
	

}
