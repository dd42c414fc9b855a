/*
 * Runs the 3D star map behind this object's camera. switchEffect swaps that camera with the main
 * one, and Swert and toSystemSize flip the shared change flag that selects the mode. With change
 * on, the user drags moveContainer, and each release may request the grid cell under the view. A
 * click on a star calls back through SunIdenteficator.ToSystemSize, so Update centres that star
 * and loads its data. Stars, labels and lines appear in timed coroutines that recheck
 * generationStop after each wait, since DeleteRelativeStars can destroy everything at any time.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using LitJson;


public class switchCameraForMap3D : MonoBehaviour
{
	private GameObject cam;
	public bool change;
	public GameObject containerForRelativeStars;
	public GameObject goloPref;
	/// <summary>
	/// Parent of every generated constellation and the object being dragged. Centring and dragging
	/// run only while it is non-null.
	/// </summary>
	private GameObject 		moveContainer;


	public GameObject			sunPref;
	public List<int[,]> templates;

	public Material LineMaterial;

	public LayerMask layerForRelativeStars;
	public Vector2 startPosition;
	private Vector3 startPositionOfContainer;

	public Color[] colors;

	private Vector3	newGlobalCenterCoord;
	private bool needCentredSelected;
	private GameObject planet;
	private GameObject sun;
	private GameObject particle;
	private GameObject flashGUI;
	private GameObject planetMenuCamera;
	/// <summary>
	/// Slot of the star placed at the origin. It is -1 until GenerateRelativeStars takes the user's
	/// planet star.
	/// </summary>
	private int selectedStar;
	private int selectedSozvezd;
	private List<Vector2> listOfAskForLoadConstelletions;
	private int centerStarrandomSquarePosition;
	/// <summary>
	/// Both are subtracted in every star position, so the centre constellation's selected star
	/// lands at x 0, y 0.
	/// </summary>
	private Vector2 centerOffset;
	private Vector2 centerSozvezdCord;
	private List<int> listOfGeneratedConstelletions;
	private Vector2 mousePos;
	private float mouseAngle;
	private Vector2 rotCenter;
	private Vector3 eulerRotate;
	private float angle;
	private switchEffect backgroundControll; 
	private Vector2 offset;
	public GameObject[] planets;
	public Material[] planetMaterials;
	public Object textPref;
	public float waitStars;

	public float waitForText;
	public float waitForLines;
	public float waitForConstellation;
	public float timeForStarEffect;
	/// <summary>
	/// Set by DeleteRelativeStars and cleared only when Swert turns change on.
	/// </summary>
	private bool generationStop;
	public GameObject ourPlanet;
	public  GameObject selectedStarForTouch;

	/// <summary>
	/// Lookups come first because ChangeColor and OffAllObject use goloPref, planet and particle.
	/// The map camera starts disabled until switchEffect swaps it in.
	/// </summary>
	void Start ()
	{
		selectedStar = -1;
		listOfAskForLoadConstelletions = new List<Vector2> ();
		listOfGeneratedConstelletions = new List<int> ();
		flashGUI = GameObject.Find ("FlashGUI");
		planetMenuCamera = GameObject.Find ("PlanetMenu");
		templates = new List<int[,]> ();
		templates = (FindObjectOfType (typeof(TemplateContainer)) as TemplateContainer).templates;
		backgroundControll = FindObjectOfType (typeof(switchEffect)) as switchEffect;			
		// The inspector value is replaced by the child named GoloPref, whose clones become the
		// map's stars.
		goloPref = transform.FindChild ("GoloPref").gameObject;
		planet = goloPref.transform.FindChild ("planet").gameObject;
		sun = goloPref.transform.FindChild ("SunPrefab - Mobile").gameObject;
		camera.enabled = false;
		ChangeColor (goloPref, 4, 4);
		cam = Camera.main.gameObject;
		
		particle = gameObject.transform.FindChild ("Particles").gameObject;			
		OffAllObject ();
	}


	void OffAllObject ()
	{
		flashGUI.SetActive (true);
		planetMenuCamera.SetActive (false);
		particle.SetActive (false);
		goloPref.SetActive (false);  
	}

	void QuickMenuOn (bool flag)
	{
		cam.GetComponentInChildren<QuickMenuHandlerScript> ().switchToMap (flag);
	}

	void OnAllObject ()
	{
		flashGUI.SetActive (false);
		planetMenuCamera.SetActive (true);
		particle.SetActive (true);
		goloPref.SetActive (true);  
	}


	void Update ()
	{
		if (needCentredSelected && moveContainer != null) {
			// Each frame Lerp covers Time.deltaTime * 5 of the remaining distance, about 8% at 60
			// fps. Centring ends within 0.1 units.
			moveContainer.transform.localPosition = Vector3.Lerp (moveContainer.transform.localPosition, newGlobalCenterCoord, Time.deltaTime * 5);
			if (Vector3.Distance (moveContainer.transform.localPosition, newGlobalCenterCoord) < 0.1f) {
				needCentredSelected = false;
				ConstellationInfo constellationInfo = FindObjectOfType (typeof(ConstellationInfo)) as ConstellationInfo;
				// Once centred, the chosen star's data is requested and the relative stars are
				// torn down. This nulls moveContainer.
				constellationInfo.LoadPlanetForMe (selectedStar, selectedSozvezd);
				constellationInfo.LoadConsteletionForMe (selectedSozvezd);
				DeleteRelativeStars ();
			}
		} else {
			if (change && moveContainer != null) {
				if (Input.GetMouseButtonDown (0)) {
					Ray ray = camera.ScreenPointToRay (Input.mousePosition);
					RaycastHit hit;
					if (Physics.Raycast (ray, out hit, 1000, layerForRelativeStars)) {
						selectedStarForTouch = hit.collider.gameObject;
					}
					startPosition = Input.mousePosition;
					startPositionOfContainer = moveContainer.transform.localPosition;
				}
				// A startPosition of zero means no drag is in progress. It is reset on release.
				if (Input.GetMouseButton (0) && startPosition != Vector2.zero) {
					Vector2 offset = startPosition - (Vector2)Input.mousePosition;
						// A full-width drag moves the container 25 units in x and a full-height
						// drag 20 units in y. z follows y by the same factor used for star z.
						moveContainer.transform.localPosition = startPositionOfContainer 
							- new Vector3 (offset.x * (25 / (float)Screen.width), offset.y * (20 / (float)Screen.height), offset.y * (20 / (float)Screen.height) * (1 / Mathf.Tan (20)));
				}
				if (Input.GetMouseButtonUp (0)) {
					Ray ray = camera.ScreenPointToRay (Input.mousePosition);
					RaycastHit hit;
					if (Physics.Raycast (ray, out hit, 1000, layerForRelativeStars)) {
						// Selection needs press and release on the same star.
						if (selectedStarForTouch != null && hit.collider.gameObject == selectedStarForTouch) {
							selectedStarForTouch.GetComponent<SunIdenteficator> ().ToSystemSize ();
						}
						selectedStarForTouch = hit.collider.gameObject;

					}
					selectedStarForTouch = null;
					// Cells are 27 units wide, three slots of 9. For example, localPosition x -54,
					// y 27 rounds to cell (2, 1).
					int x = Mathf.RoundToInt (-moveContainer.transform.localPosition.x / 27);
					int y = Mathf.RoundToInt (moveContainer.transform.localPosition.y / 27);
					Vector2 positionQuadrant = new Vector2 (x, y);
					// Each cell is requested only once until DeleteRelativeStars empties the list (or
					// its request fails).
					if (!listOfAskForLoadConstelletions.Contains (positionQuadrant)) {
						listOfAskForLoadConstelletions.Add (positionQuadrant);
						// centerSozvezdCord.y holds the negated server y. Cells outside 0 and the
						// user's last coordinates stay listed but are never requested.
						if ((int)centerSozvezdCord.x + x >= 0 && (int)-centerSozvezdCord.y + y >= 0
						    && (int)centerSozvezdCord.x + x <= AdaptersManager.Instance().InitialInfo.userPlanet.lastConstellation_xCoordinate
							&& (int)-centerSozvezdCord.y + y <= AdaptersManager.Instance().InitialInfo.userPlanet.lastConstellation_yCoordinate) {
							StartCoroutine (LoadAndGenerateSomeNewStars ((int)centerSozvezdCord.x + x, (int)-centerSozvezdCord.y + y));
						}
					}

					startPositionOfContainer = moveContainer.transform.localPosition;

					startPosition = Vector2.zero;
				}	
					



			// The line texture scrolls half its width per second, in drag mode only.
			offset.x += Time.deltaTime * 0.5f;
			offset.x = offset.x % 1f;
			LineMaterial.SetTextureOffset ("_MainTex", offset);
		}	
		}
	}

	/// <summary>
	/// With the map camera on and change off, dragging around the sun's screen position spins sun
	/// and planet about y.
	/// </summary>
	void LateUpdate ()
	{
		if (camera.enabled) {
			if (!change) {
				if (Input.GetMouseButton (0)) {
					if (Input.GetMouseButtonDown (0)) {
						rotCenter = camera.WorldToScreenPoint (sun.transform.position);
						mousePos = (Vector2)Input.mousePosition - rotCenter;
						// Signed angle in [-180, 180] of the pointer around the sun, positive
						// above it.
						mouseAngle = mousePos.y >= 0 ? Vector2.Angle (Vector2.right, mousePos) : -Vector2.Angle (Vector2.right, mousePos);
					}
					Vector2 curMousePos = (Vector2)Input.mousePosition - rotCenter;
					float curMouseAngle = curMousePos.y >= 0 ? Vector2.Angle (Vector2.right, curMousePos) : -Vector2.Angle (Vector2.right, curMousePos);
					// DeltaAngle wraps, so a move from 170 to -170 gives -20, not 340.
					angle = Mathf.DeltaAngle (curMouseAngle, mouseAngle);
					if (angle > 0.1) {
						eulerRotate.y += (angle) * Time.deltaTime;
					} else if (angle < -0.1) {
						eulerRotate.y += (angle) * Time.deltaTime;
					} else {
						// Near-zero motion decays the spin by 10% a frame. The clamp keeps it
						// within 6 degrees per frame.
						eulerRotate.y -= eulerRotate.y * 0.1f;
					}
					eulerRotate.y = Mathf.Clamp (eulerRotate.y, -6, 6);
					mouseAngle = curMouseAngle;
				} else {
					eulerRotate.y -= eulerRotate.y * 0.1f;
				}
				sun.transform.localEulerAngles += eulerRotate;
				planet.transform.localEulerAngles += eulerRotate;
				
				
			}
		}
	}

	IEnumerator LoadAndGenerateSomeNewStars (int coordX, int coordY)
	{
		string url = UniverseSystemInfo.server + "getConstellationNeighbors/" + coordX + "/" + coordY;
		Debug.Log (url);
		WWW www = new WWW (url);
		
		yield return www; 

		Debug.Log (www.text);
		// The removed key undoes Update's sums: x = coordX - centre x and y = coordY +
		// centerSozvezdCord.y.
		if (www.error != null) {
			// The cell may be asked for again on a later drag.
			listOfAskForLoadConstelletions.Remove (new Vector2 (coordX - (int)centerSozvezdCord.x, coordY + (int)centerSozvezdCord.y));
			yield break;
		}
		ConstellationNeighborsAdapter consteletionsFromServ = JsonMapper.ToObject<ConstellationNeighborsAdapter> (www.text);

		GenerateStars (consteletionsFromServ.constellations);
	}

	/// <summary>
	/// Index 4 starts at once, odd indices after 0.1 s and other even ones after 0.25 s. For nine
	/// entries the order is 4, then 1, 3, 5, 7, then 0, 2, 6, 8.
	/// </summary>
	private void GenerateStars (ConstellationAdapter[] constellationAdapter)
	{
		for (int i = 0; i < constellationAdapter.Length; i++) {
			if (constellationAdapter [i] != null) {
				if (!listOfGeneratedConstelletions.Contains (constellationAdapter [i].constellationNumber)) {
					listOfGeneratedConstelletions.Add (constellationAdapter [i].constellationNumber);
					if(i == 4){
						StartCoroutine (GenerateConstellation (constellationAdapter [i], constellationAdapter [i].constellationNumber, 0));
					} 
					else if (i % 2 != 0) {
							StartCoroutine (GenerateConstellation (constellationAdapter [i], constellationAdapter [i].constellationNumber, 0.1F));
					}else {
							StartCoroutine (GenerateConstellation (constellationAdapter [i], constellationAdapter [i].constellationNumber, 0.25f));
					}
				}
			}
		}

	}


	/// <summary>
	/// Builds one constellation under moveContainer. The selected slot's star is scheduled first
	/// and slot i after waitStars * i, then template lines follow one per waitForLines.
	/// </summary>
	IEnumerator GenerateConstellation (ConstellationAdapter constellation, int number, float timeWait)
	{
		yield return new WaitForSeconds (timeWait);
		GameObject sozvezrContainer=new GameObject("sozvezdie"+number);
		// If generation stopped during the first wait, the container is destroyed and no stars are
		// scheduled.
		if(!generationStop){
		sozvezrContainer.transform.parent= moveContainer.transform;
		sozvezrContainer.transform.localPosition=Vector3.zero;
		} else {
		Destroy (sozvezrContainer);
		}
		Vector3[] RelativeStarsInSozvezd = new Vector3[9];
		for (int i = 0; i < constellation.relativeStars.Length; i++) {
			if (constellation.relativeStars [i] != null) {
				int positionInSozvezd = i;
				// Slots form a 3x3 grid 9 units apart, measured from the selected slot. With
				// selectedStar 4, slot 0 is at (-9, 9) and slot 8 at (9, -9).
				Vector2 offsetStarInSozvezd = new Vector2 ((positionInSozvezd%3 - selectedStar%3)*9, (positionInSozvezd/3 - selectedStar/3)*-9);
				int randomSquarePosition = constellation.relativeStars [i].randomSquarePosition;
				// randomSquarePosition nudges the star by -3, 0 or 3 per axis; for 2 it gives (3,
				// 3).
				Vector2 RelativeStarselfOffsetInQuadrant = new Vector2 (((randomSquarePosition % 3) - 1) * 3, ((randomSquarePosition / 3) - 1) * (-3));
				Vector2 position = (new Vector2 (constellation.xCoordinate, -constellation.yCoordinate) - centerSozvezdCord) * 27 + offsetStarInSozvezd - centerOffset + RelativeStarselfOffsetInQuadrant;

				// Empty slots keep Vector3.zero, which the line pass reads as no star.
				RelativeStarsInSozvezd [i] = new Vector3 (position.x, position.y, position.y * (1 / Mathf.Tan (20)) + 25);
			}
		}
		if (!generationStop) {
			if (constellation.relativeStars [selectedStar] != null) {
				StartCoroutine (GenerateOneStar (constellation, selectedStar, sozvezrContainer, 0));
			}
			
			for (int i = 0; i < constellation.relativeStars.Length; i++) {
				if (constellation.relativeStars [i] != null) {
					if(i!=selectedStar){
						StartCoroutine (GenerateOneStar (constellation, i, sozvezrContainer, waitStars*i));
					}
				}
			}
		}


		// 8 * waitStars equals slot 8's delay, the last one scheduled.
		yield return new WaitForSeconds (8 * waitStars);
		int[,] template = templates [constellation.constellationNumber % templates.Count];
		for (int i = 0; i < RelativeStarsInSozvezd.Length; i++) {
			for (int j = 0; j < RelativeStarsInSozvezd.Length; j++) {
				// Only j > i is read, so each pair is joined at most once, and only when both
				// slots hold stars.
				if (j > i) {
					if (template [j, i] == 1) {
						if (RelativeStarsInSozvezd [j] != Vector3.zero && RelativeStarsInSozvezd [i] != Vector3.zero) {
							yield return new WaitForSeconds (waitForLines);


							// Checked after each wait, since DeleteRelativeStars may have
							// destroyed the container in the meantime (and a later zoom out
							// clears generationStop again).
							if (!generationStop && sozvezrContainer != null) {
								GameObject lineRen = new GameObject ("lineRen");
								lineRen.transform.parent = sozvezrContainer.transform;
								lineRen.transform.localPosition = Vector3.zero;
								lineRen.AddComponent<LineRenderer> ();
								LineRenderer line = lineRen.GetComponent<LineRenderer> ();
		
								line.useWorldSpace = false;
								line.material = LineMaterial;
								line.SetWidth (0.22f + Random.Range (0f, 0.02f), 0.22f + Random.Range (0f, 0.02f));
								line.SetPosition (0, RelativeStarsInSozvezd [j]);
								line.SetPosition (1, RelativeStarsInSozvezd [i]);
							}
						}
					}
				}
			}
		}
	}


	/// <summary>
	/// Places one star in three stages, each after its own wait and each skipped once generation
	/// stops. The stages are a starEffect, then a goloPref clone with collider and
	/// SunIdenteficator, then a label.
	/// </summary>
	IEnumerator GenerateOneStar (ConstellationAdapter constellation, int starNum, GameObject sozvezrContainer, float timeForWait)
	{


		int positionInSozvezd = starNum;
		Vector2 offsetStarInSozvezd = new Vector2 ((positionInSozvezd%3 - selectedStar%3)*9, (positionInSozvezd/3 - selectedStar/3)*-9);
		int randomSquarePosition = constellation.relativeStars [starNum].randomSquarePosition;
		Vector2 RelativeStarselfOffsetInQuadrant = new Vector2 (((randomSquarePosition % 3) - 1) * 3, ((randomSquarePosition / 3) - 1) * (-3));
		Vector2 position = (new Vector2 (constellation.xCoordinate, -constellation.yCoordinate) - centerSozvezdCord) * 27 + offsetStarInSozvezd - centerOffset + RelativeStarselfOffsetInQuadrant;

		yield return new WaitForSeconds (timeForWait);

		if (!generationStop && sozvezrContainer != null) {
			GameObject instance = Instantiate (Resources.Load ("starEffect")) as GameObject;
			instance.transform.parent = sozvezrContainer.transform;
			instance.transform.localPosition= new Vector3 (position.x, position.y, position.y * (1 / Mathf.Tan (20)) + 25);
		}
		yield return new WaitForSeconds (timeForStarEffect);

		GameObject newStar = null;

		if (!generationStop && sozvezrContainer != null) {
			newStar = Instantiate (goloPref) as GameObject;
			newStar.transform.localEulerAngles = Vector3.zero;
			newStar.AddComponent<BoxCollider> ();
			newStar.GetComponent<BoxCollider> ().size = new Vector3 (2, 2, 2);
			newStar.layer = 10;
			newStar.transform.parent = sozvezrContainer.transform;

			newStar.transform.localPosition = new Vector3 (position.x, position.y, position.y * (1 / Mathf.Tan (20)) + 25);
			newStar.SetActive (true);
			ChangeColor (newStar, constellation.constellationNumber, starNum);
			newStar.AddComponent<SunIdenteficator> ();
			
			SunIdenteficator identificator = newStar.GetComponent<SunIdenteficator> ();
			
			identificator.sozvezdCoord = new Vector2 (constellation.xCoordinate, constellation.yCoordinate);
			identificator.sozvezdNum = constellation.constellationNumber;
			identificator.numOfStar = starNum;
			identificator.positionOfStarInQuadrant = randomSquarePosition;
		}


		yield return new WaitForSeconds (waitForText);
		// The label uses the same format as initPlanetsInfo and appears only if the star was
		// created.
		if (newStar != null) {
			GameObject text = (GameObject)Instantiate (textPref);

			text.transform.parent = newStar.transform;
			text.transform.localPosition = new Vector3 (0, -1.2f, 0);
			text.GetComponent<TextMesh> ().text = Converter.numberToExelChars (constellation.constellationNumber) + "-" + starNum; 
		}
		
	}

	/// <summary>
	/// moveContainer sits under containerForRelativeStars, so destroying the outer object removes
	/// every constellation.
	/// </summary>
	void CreateRelativeStars ()
	{
		containerForRelativeStars = new GameObject ("containRelativeStars");
		containerForRelativeStars.transform.position = transform.position;
		containerForRelativeStars.transform.rotation = transform.rotation;
		moveContainer = new GameObject ("moveContainer");
		moveContainer.transform.position = transform.position;
		moveContainer.transform.rotation = transform.rotation;
		moveContainer.transform.parent = containerForRelativeStars.transform;
		planet.SetActive (false);
		ParticleSystemRenderer smoke = transform.GetComponentInChildren<ParticleSystemRenderer> ();
		smoke.velocityScale = 0.2f;
		GenerateRelativeStars ();
	}

	IEnumerator TiltRelativeStars ()
	{
		yield return new WaitForEndOfFrame ();
	}

	/// <summary>
	/// Centres on ConstellationInfo's constellation at index 4. The centre values must be set
	/// before GenerateStars, because every star position subtracts them.
	/// </summary>
	private void GenerateRelativeStars ()
	{
		ConstellationInfo constellationInfo = FindObjectOfType (typeof(ConstellationInfo)) as ConstellationInfo;
		ConstellationAdapter[] constellations = constellationInfo.constellations;
		if (selectedStar == -1) {
			selectedStar = AdaptersManager.Instance().InitialInfo.userPlanet.starNumber; 
		}
		centerStarrandomSquarePosition = constellations [4].relativeStars [selectedStar].randomSquarePosition;
		
		centerOffset = new Vector2 (((centerStarrandomSquarePosition % 3) - 1) * 3, ((centerStarrandomSquarePosition / 3) - 1) * (-3));
		centerSozvezdCord = new Vector2 (constellations [4].xCoordinate, -constellations [4].yCoordinate);
			
		GenerateStars (constellations);
		// goloPref stays hidden while its clones show, so each clone is activated explicitly.
		goloPref.SetActive (false);
	}
	
	private void ChangeColor (GameObject newStar, int sozvezdNum, int starNum)
	{
		// The same template as the constellation's lines. The star's diagonal value, up to 8, indexes
		// colors.
		int[,] template = templates [sozvezdNum % templates.Count];
		newStar.GetComponent<ColorFinder> ().colorPlane.renderer.material.SetColor ("_TintColor", colors [template [starNum, starNum]]);
	}


	/// <summary>
	/// generationStop is set first so running coroutines stop adding objects. Emptying both lists
	/// lets the next build start over.
	/// </summary>
	private void DeleteRelativeStars ()
	{
		generationStop=true;
		ParticleSystemRenderer smoke = transform.GetComponentInChildren<ParticleSystemRenderer> ();
		if(smoke!=null){
		smoke.velocityScale = 0.2f;
		}
		SaveSystem();
		planet.SetActive (true);
		moveContainer = null;
		if (containerForRelativeStars != null) {
			Destroy (containerForRelativeStars.gameObject);
		}
		listOfAskForLoadConstelletions = new List<Vector2> ();
		listOfGeneratedConstelletions = new List<int> ();
	}

	private void SaveSystem ()
	{
		goloPref.SetActive (true);
		goloPref.transform.parent = gameObject.transform;
	}


	/// <summary>
	/// Turning change on plays toSmall. Turning it off recolours goloPref, records the choice and
	/// starts centring. The target negates the star's local position and adds 25 to z, so the star
	/// ends at (0, 0, 25), where the selected star sits at generation.
	/// </summary>
	public void toSystemSize (int sozvezdNum, int sunNum, Vector3 newCenterCoord)
	{
		change = !change;
		if (change) {
			animation.PlayQueued ("toSmall");
		} else {
			ChangeColor (goloPref, sozvezdNum, sunNum);
			needCentredSelected = true;
			selectedStar = sunNum;
			selectedSozvezd = sozvezdNum;
			newGlobalCenterCoord = new Vector3 (-newCenterCoord.x, -newCenterCoord.y, -(newCenterCoord.z - 25));
		}
	}
	
	
	
	void OnGUI ()
	{
		if (camera.enabled) {
		}
	}

	/// <summary>
	/// Does nothing while the map camera is off. Turning change on clears generationStop, and
	/// turning it off deletes the relative stars before toBig.
	/// </summary>
	public void Swert ()
	{
		if (camera.enabled) {
			change = !change;
			if (change) {
				generationStop=false;
				animation.PlayQueued ("toSmall");
			} else {
				DeleteRelativeStars ();
				animation.PlayQueued ("toBig");
			}
		}
	}

	/// <summary>
	/// After 0.4 s, the main camera takes this camera's old state and this camera the opposite.
	/// Closing deletes the relative stars, and opening sets change off and plays openMap.
	/// </summary>
	public IEnumerator switchEffect ()
	{
		backgroundControll.Hide ();
		QuickMenuOn (camera.enabled);
		yield return new WaitForSeconds (0.4f);
		backgroundControll.Show ();
		cam.camera.enabled = this.camera.enabled;
		camera.enabled = !camera.enabled;
		if (!camera.enabled) {
			DeleteRelativeStars ();
			OffAllObject ();
			flashGUI.GetComponent<MainMovieClipBehaviour> ().ShowAll ();
		} else {
			change = false;
			SaveSystem();
			animation.PlayQueued ("openMap");
			OnAllObject ();
		}
	}
	
	/// <summary>
	/// Materials are chosen by planetId modulo their count, so id 7 with 5 materials uses material
	/// 2. Setting change true makes Swert flip it off, when the map camera is on.
	/// </summary>
	internal void initPlanetsInfo (StarInhabitantAdapter planetInfo, int starNum, int sozvezdNum)
	{
		for (int i = 0; i < planets.Length; i++) {
			planets [i].renderer.material = planetMaterials [planetInfo.planets [i].planetId % planetMaterials.Length];
		}
		ChangeColor (goloPref, sozvezdNum, starNum);
		change = true;
		Swert ();
		MapHandlerScript map = FindObjectOfType (typeof(MapHandlerScript)) as MapHandlerScript;
		map.systemInfo.getChildByName <pumpkin.text.TextField> ("system_number").text = Converter.numberToExelChars (sozvezdNum) + "-" + starNum;
	}
}	
