/*
 * Orbits the camera around a target using spherical coordinates, and flies it smoothly to a new
 * target when FlyTo is called. Start parents the camera to a generated container object. Update
 * places the camera at the container's position plus an offset built from latitude, longitude and
 * orbitRadius. Pinch and scroll input set orbitRadius2, and orbitRadius eases toward that value
 * while the field of view swings and settles. While the static view flag is true, all input and
 * movement stop and only the field-of-view easing continues. Start must run before FlyTo, because
 * it sets target.
 */
using UnityEngine;

public class CameraFly : MonoBehaviour
{
	public AnimationCurve movementCurve;

	public GameObject InteractiveObjectsContainer;
	
	public Transform target;
	
	public GameObject realTarget;

	public bool flying;
	
	public Transform oldTarget;
	
	public Transform newTarget;
	
	public Transform far;
	
	private float startTime;
	
	public float orbitRadius2;
	
	public float oldOrbRad;
	
	public float sensivityZoom;
	
	public float sensivity;
	
	public float orbitRadius;
	
	public bool changeRadius;
	
	public float damping;
	
	private float latitudeSensivity;
	
	private float longitudeSensivity;
	
	private float latitude;
	
	private float longitude;
	
	private Vector3 relativePosition;
	
	private Vector2 velocity;
	
	public float dt;
	
	private Vector3 oldForward;
	
	private float boundary;
	
	
	private GameObject guiObject;
	
	public bool canTap;
	
	public bool needShowSciense;
	
	public float flyTime;
	
	public float maxOrbitRadius;
	
	public float minOrbitRadius;
	
	public Vector2 firstTouchPos;
	
	public Vector2 secondTouchPos;
	
	public GameObject prevHitObject;
	
	public bool tutor;
	
	public MainMovieClipBehaviour clip;
	
	public float deltaFieldView;

	public CameraFly()
	{
		this.sensivity = 1f;
		this.orbitRadius = 1f;
		this.damping = 5f;
		this.boundary = 0.005f;
		this.maxOrbitRadius = 6f;
		this.minOrbitRadius = 3.5f;
	}
	
	/// <summary>
	/// Latitude is measured down from +Y, so 0 is straight above the target and pi/2 is level with
	/// it. With the start values (lon -0.785, lat 1.309, r 1) the result is about (0.683, 0.259,
	/// -0.683).
	/// </summary>
	private Vector3 SphericalToCartesian(float longitude, float latitude, float radius)
	{
		float x = radius * Mathf.Sin(latitude) * Mathf.Cos(longitude);
		float y = radius * Mathf.Cos(latitude);
		float z = radius * Mathf.Sin(latitude) * Mathf.Sin(longitude);
		return new Vector3(x, y, z);
	}

	/// <summary>
	/// Builds the offset from the current angles and radius, rather than returning the cached
	/// relativePosition.
	/// </summary>
	public Vector3 AdditionalVector()
	{
		float x = this.orbitRadius * Mathf.Sin(this.latitude) * Mathf.Cos(this.longitude);
		float y = this.orbitRadius * Mathf.Cos(this.latitude);
		float z = this.orbitRadius * Mathf.Sin(this.latitude) * Mathf.Sin(this.longitude);
		return new Vector3(x, y, z);
	}

	/// <summary>
	/// A call for the current newTarget is ignored, even during a flight. oldTarget is taken from
	/// target, which changes only when a flight ends. A call made mid-flight therefore restarts
	/// from the last target reached. A level-0 object being left has its upgrade marker hidden.
	/// </summary>
	public void FlyTo(GameObject _target)
	{
		if (_target.transform != this.newTarget)
		{
			this.oldTarget = this.target;
			Build_Upgrade upgradeMarker = this.oldTarget.GetComponentInChildren<Build_Upgrade>();
			if (upgradeMarker != null && this.oldTarget.GetComponent<AbstractEconomicsObjectController>() != null && this.oldTarget.GetComponent<AbstractEconomicsObjectController>().Model.Level == 0)
			{
				upgradeMarker.Hide(this.oldTarget.GetComponent<AbstractEconomicsObjectController>().Model.Level);
			}
			this.newTarget = _target.transform;
			this.startTime = Time.time;
			this.flying = true;
			this.oldForward = base.transform.forward;
		}
	}

	/// <summary>
	/// Shared by all instances. Start resets it to false.
	/// </summary>
	public static bool view;

	public void Start()
	{
		CameraFly.view = false;
		// orbitRadius2 is the zoom goal. Setting it equal to orbitRadius means no zoom is in
		// progress at start.
		this.orbitRadius2 = this.orbitRadius;
		// Look-at point that runs ahead of the container during the first half of a flight.
		this.far = new GameObject("Container2").transform;
		// The camera becomes a child of this container. The container follows the target and
		// carries the camera with it during flights.
		GameObject container = new GameObject("Container");
		if (!this.tutor)
		{
			this.guiObject = this.InteractiveObjectsContainer.GetComponentInChildren<MainShipController>().gameObject;
			container.transform.position = this.InteractiveObjectsContainer.GetComponentInChildren<MainShipController>().gameObject.transform.position;
			this.target = this.InteractiveObjectsContainer.GetComponentInChildren<MainShipController>().gameObject.transform;
		}
		else
		{
		    
			this.guiObject = this.InteractiveObjectsContainer.transform.FindChild("Mothership").gameObject;

			container.transform.position = this.InteractiveObjectsContainer.transform.FindChild("Mothership").gameObject.transform.position;
			this.target = this.InteractiveObjectsContainer.transform.FindChild("Mothership").gameObject.transform;
		}
		this.realTarget = container;
		this.realTarget.transform.position = this.target.position;
		base.transform.parent = container.transform;
		this.newTarget = this.target;
		this.oldTarget = this.target;
		// aspect is height over width. At 1080/1920 = 0.5625, vertical drags turn latitude about
		// 1.78 times as fast as horizontal drags turn longitude.
		float aspect = (float)Screen.currentResolution.height / Screen.currentResolution.width;
		this.longitudeSensivity = this.sensivity;
		this.latitudeSensivity = this.longitudeSensivity / aspect;
		// The curve runs from 0 to 1 over flyTime seconds, so elapsed seconds can be passed to
		// Evaluate directly.
		this.movementCurve = AnimationCurve.EaseInOut(0f, 0f, this.flyTime, 1f);
		// The start angles are -pi/4 longitude and 5pi/12 latitude, which is 75 degrees down from
		// straight above.
		this.longitude = -0.7853982f;
		this.latitude = 1.308997f;
		this.relativePosition = this.SphericalToCartesian(this.longitude, this.latitude, this.orbitRadius);
		this.velocity = Vector2.zero;
		if (this.tutor)
		{
			Camera.main.GetComponentInChildren<QuickMenuForTutorialScript>().enabled = true;
			base.GetComponentInChildren<AnimatedTextScript>().setNextSpeach("Resource buildings");
			base.GetComponentInChildren<AnimatedTextScript>().playPopup();
			
			GameObject.Find("TutorialFlashController").GetComponent<TutorialFlashController>().startArkGUI();
		}
	}


	private void Update()
	{
		this.canTap = true;
		if (!CameraFly.view)
		{
			// A zero firstTouchPos means no first finger is down, and the pinch code tests for
			// that.
			if (Input.touchCount > 0)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Began)
				{
					this.firstTouchPos = Input.GetTouch(0).position;
				}
				if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
				{
					this.firstTouchPos = Vector2.zero;
				}
			}
			if (Input.touchCount == 2)
			{
				// When the second finger lands, the radius is captured as the baseline. Each pinch
				// frame then measures against the starting finger positions and the baseline, so
				// the changes don't add up over frames. Example: width 1000, start distance 200,
				// current 300 gives change 0.1. With sensivityZoom 10 and a baseline of 5, the
				// radius becomes 4, clamped to [minOrbitRadius, maxOrbitRadius].
				if (Input.GetTouch(1).phase == TouchPhase.Began)
				{
					this.secondTouchPos = Input.GetTouch(1).position;
					this.oldOrbRad = this.orbitRadius;
				}
				if (this.firstTouchPos != Vector2.zero && this.secondTouchPos != Vector2.zero && (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved))
				{
					Debug.Log("Moving first - " + this.firstTouchPos + " second - " + this.secondTouchPos);
					float firstDistance = Vector2.Distance(this.firstTouchPos, this.secondTouchPos);
					float secondDistance = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
					// Spreading the fingers gives a positive change, which lowers the radius and
					// zooms in. The change is scaled by screen width.
					float change = (secondDistance - firstDistance) / Screen.width;
					Debug.Log("first  D - " + firstDistance + " second D - " + secondDistance + " Change - " + change);
					if (Mathf.Abs(change) > 0.0001f)
					{
						Debug.Log("Distatnse - " + change);
						this.changeRadius = true;
						// These branches test the previous frame's goal. The two ifs below clamp
						// the result in every case.
						if (change < 0f)
						{
							if (this.orbitRadius2 <= this.maxOrbitRadius)
							{
								this.orbitRadius2 = this.oldOrbRad - change * this.sensivityZoom;
							}
						    else
							{
								this.orbitRadius2 = this.maxOrbitRadius;
							}
						}
						else if (this.orbitRadius2 >= this.minOrbitRadius)
						{
							this.orbitRadius2 = this.oldOrbRad - change * this.sensivityZoom;
						}
						else
						{
							this.orbitRadius2 = this.minOrbitRadius;
						}
						if (this.orbitRadius2 > this.maxOrbitRadius)
						{
							this.orbitRadius2 = this.maxOrbitRadius;
						}
						if (this.orbitRadius2 < this.minOrbitRadius)
						{
							this.orbitRadius2 = this.minOrbitRadius;
						}
						Debug.Log("Orb rad - " + this.orbitRadius2);
					}
				}
				if (Input.GetTouch(1).phase == TouchPhase.Ended || Input.GetTouch(1).phase == TouchPhase.Canceled)
				{
					this.secondTouchPos = Vector2.zero;
				}
			}
			// orbitRadius closes the fraction Time.deltaTime of the gap each frame, about 1.7% at
			// 60 fps. Each frame, half of the remaining gap is also added to deltaFieldView, so
			// zooming out widens the view for a while.
			if (Mathf.Abs(this.orbitRadius - this.orbitRadius2) > 0.001)
			{
				this.changeRadius = true;
				this.deltaFieldView += (this.orbitRadius2 - this.orbitRadius) / 2f;
				this.orbitRadius = Mathf.Lerp(this.orbitRadius, this.orbitRadius2, Time.deltaTime);
			}
		}
		// Runs even while view is true. The extra angle decays toward 0 on top of a 60-degree
		// base.
		if (Mathf.Abs(this.deltaFieldView) > 0.001)
		{
			this.deltaFieldView = Mathf.Lerp(this.deltaFieldView, 0f, Time.deltaTime);
			base.camera.fieldOfView = 60f + this.deltaFieldView;
		}
		if (!CameraFly.view)
		{
			// Negative scroll lowers the goal radius and zooms in. The bound is checked before the
			// step is added, so one step can pass min or max by up to the step size.
			if (Input.GetAxis("Mouse ScrollWheel") < 0f && this.orbitRadius2 > this.minOrbitRadius)
			{
				this.orbitRadius2 += Input.GetAxis("Mouse ScrollWheel");
			}
			if (Input.GetAxis("Mouse ScrollWheel") > 0f && this.orbitRadius2 < this.maxOrbitRadius)
			{
				this.orbitRadius2 += Input.GetAxis("Mouse ScrollWheel");
			}
		}
		if (!CameraFly.view)
		{
			if (this.flying)
			{
				this.dt = Time.time - this.startTime;
				if (this.dt <= this.flyTime)
				{
					float t = this.movementCurve.Evaluate(this.dt);
					// In the first half, the look-at point uses the curve at double time, so it
					// reaches newTarget at flyTime/2. After that, the camera looks at newTarget
					// directly while the container is still moving.
					if (this.dt <= this.flyTime * 0.5f)
					{
						float t2 = this.movementCurve.Evaluate(this.dt * 2f);
						this.far.position = this.oldTarget.position * (1f - t2) + this.newTarget.position * t2;
						Camera.main.transform.LookAt(this.far.transform);
					}
				    else
					{
						Camera.main.transform.LookAt(this.newTarget.transform);
					}
					// The container moves in a straight line between the two targets, paced by the
					// eased t. The camera follows it as a child.
					this.realTarget.transform.position = this.oldTarget.position * (1f - t) + this.newTarget.position * t;
				}
			    else
				{
					// Only here does target become newTarget. The clip is moved to the arrival
					// point and the upgrade marker shows the new object's level.
					this.flying = false;
					if (!this.tutor)
					{
						this.clip.gameObject.transform.position = this.realTarget.transform.position;
						this.clip.ShowAll();
					}
					if (!this.tutor && this.newTarget.GetComponentInChildren<Build_Upgrade>() != null)
					{
						this.newTarget.GetComponentInChildren<Build_Upgrade>().setLevel(this.newTarget.GetComponent<AbstractEconomicsObjectController>().Model.Level);
					}
					this.target = this.newTarget;
				}
			}
		    else
			{
				// Keeps the container on target, which may move between frames.
				if (this.realTarget.transform.position != this.target.position)
				{
					this.realTarget.transform.position = this.target.position;
				}
				if (UnifiedInput.pressed())
				{
					// Drag input adds to velocity. Its x component is the latitude rate, and its y
					// component is the longitude rate from the negated horizontal drag.
					Vector2 drag = UnifiedInput.position();
					float longitudeDelta = -drag.x * this.longitudeSensivity;
					float latitudeDelta = drag.y * this.latitudeSensivity;
					this.velocity += new Vector2(latitudeDelta, longitudeDelta);
				}
				// The orbit is integrated only while the speed is above boundary, 0.005.
				if (this.velocity.sqrMagnitude > this.boundary * this.boundary)
				{
					float deltaTime = Time.deltaTime;
					Vector2 previousVelocity = this.velocity;
					// With damping 5 at 60 fps, velocity loses about 8.3% per frame. A frame
					// longer than 0.2 s would flip its sign, and the dot test stops it at zero
					// instead.
					this.velocity -= deltaTime * this.damping * this.velocity;
					if (Vector2.Dot(this.velocity, previousVelocity) <= 0f)
					{
						this.velocity = Vector2.zero;
					}
					this.latitude += deltaTime * this.velocity.x;
					this.longitude += deltaTime * this.velocity.y;
					// Stays 0.005 away from each pole, where the offset points straight up or down
					// and LookAt has no stable up direction.
					this.latitude = Mathf.Clamp(this.latitude, 0f + this.boundary, Mathf.PI - this.boundary);
					// Longitude wraps into [0, 2pi).
					this.longitude = Mathf.Repeat(this.longitude, 2f * Mathf.PI);
					this.relativePosition = this.SphericalToCartesian(this.longitude, this.latitude, this.orbitRadius);
				}
				// A radius change with no rotation still needs the offset rebuilt.
				if (this.changeRadius)
				{
					this.relativePosition = this.SphericalToCartesian(this.longitude, this.latitude, this.orbitRadius);
					this.changeRadius = false;
				}
				base.transform.position = this.realTarget.transform.position + this.relativePosition;
				base.transform.LookAt(this.realTarget.transform);
			}
		}
	}
}
