/*
 * Orbits the camera around a chosen object and flies it smoothly from one object to another. Drag,
 * pinch and scroll input feed the angle velocity and a target radius, and each frame places the
 * camera at the orbit centre plus a spherical offset. FlyTo starts a timed flight that moves the
 * orbit centre (realTarget) along an ease curve. Arriving at goloObj switches into a close-up mode
 * that ContinueFly ends. Start must run first because it creates the helper objects that Update
 * moves.
 */
using UnityEngine;

public class CameraFlyDemo : MonoBehaviour
{
	/// <summary>
	/// Start replaces any inspector value with an ease-in-out curve that rises from 0 to 1 over
	/// flyTime seconds.
	/// </summary>
	public AnimationCurve movementCurve;
	public GameObject InteractiveObjectsContainer;
	/// <summary>
	/// Base for both drag sensitivities; on iPhone, Start divides it by ten.
	/// </summary>
	public float sensivity = 1f;

	/// <summary>
	/// Orbit centre used while not flying; it becomes newTarget when a flight ends.
	/// </summary>
	public Transform target;
	/// <summary>
	/// The "Container" object created in Start, with the camera as its child; its position is the
	/// orbit centre and is interpolated during flights.
	/// </summary>
	public GameObject realTarget;
	public bool flying = false;
	public Transform oldTarget;
	public Transform newTarget;
	/// <summary>
	/// Helper point that runs ahead of the orbit centre during the first half of a flight, so the
	/// camera turns toward the destination early.
	/// </summary>
	public Transform far;
	private float startTime;
	public float orbitRadius = 1f;
	/// <summary>
	/// Requested radius from pinch and scroll; orbitRadius eases toward it and is what the orbit
	/// actually uses.
	/// </summary>
	public float orbitRadius2;
	/// <summary>
	/// Radius when the second finger touched down; each pinch frame measures from it, so changes do
	/// not compound.
	/// </summary>
	public float oldOrbRad;
	public float sensivityZoom;
	/// <summary>
	/// Forces the next orbit frame to rebuild relativePosition even when the angle velocity is
	/// below the threshold.
	/// </summary>
	public bool changeRadius = false;
	public float damping = 5f;
	private float latitudeSensivity;
	private float longitudeSensivity;
	/// <summary>
	/// Serves twice: as the smallest angle speed still integrated, and as a margin in radians that
	/// keeps latitude off the poles, where longitude would have no effect.
	/// </summary>
	private float boundary = 0.005f;
	/// <summary>
	/// Polar angle from +Y in radians; longitude below is the angle around Y.
	/// </summary>
	private float latitude;
	private float longitude;
	private Vector3 relativePosition;
	public float maxOrbitRadius = 6f;
	public float minOrbitRadius = 3.5f;
	/// <summary>
	/// x is the latitude rate and y the longitude rate, in radians per second.
	/// </summary>
	private Vector2 velocity;
	public float defaultSpeed = 10f;
	public float dt;
	private Vector3 oldForward;
	private GameObject guiObject;
	private bool showInfo = true;
	public float flyTime;
	public Vector2 firstTouchPos;
	public Vector2 secondTouchPos;
	public bool isCanPress = true;
	public bool isCanFly = true;
	public bool tutor = false;
	public MainMovieClipBehaviour clip;
	public static bool view = false;
	
	/// <summary>
	/// Grows by half the remaining radius gap each zoom frame and decays toward zero afterwards.
	/// </summary>
	public float deltaFieldView;
	
	/// <summary>
	/// Asking for the destination already set is ignored, so repeated taps do not restart the
	/// flight; the flight starts from target, the last settled centre.
	/// </summary>
	public void FlyTo(GameObject _target)
	{
		if(_target.transform != newTarget)
		{
			CheckForTutorTap();
			
			oldTarget = target;
			newTarget = _target.transform;
			startTime = Time.time;
			flying = true;
			oldForward = transform.forward;
		}
	}
	
	/// <summary>
	/// Latitude is measured from +Y: with Start's angles (longitude -45°, latitude 75°) and radius
	/// 1, sin 75° ≈ 0.966 and cos(-45°) ≈ 0.707 give about (0.683, 0.259, -0.683).
	/// </summary>
	Vector3 SphericalToCartesian(float longitude, float latitude, float radius)
    {
        float x = radius * Mathf.Sin(latitude) * Mathf.Cos(longitude);
        float y = radius * Mathf.Cos(latitude);
        float z = radius * Mathf.Sin(latitude) * Mathf.Sin(longitude);

        return new Vector3(x, y, z);
    }
	
	/// <summary>
	/// Same formula as SphericalToCartesian, applied to the current angles and orbitRadius.
	/// </summary>
	public Vector3 AdditionalVector()
	{
		float x = orbitRadius * Mathf.Sin(latitude) * Mathf.Cos(longitude);
        float y = orbitRadius * Mathf.Cos(latitude);
        float z = orbitRadius * Mathf.Sin(latitude) * Mathf.Sin(longitude);

        return new Vector3(x, y, z);
	}
	
	public void Start ()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// Drift per frame is defaultSpeed × deltaTime × longitudeSensivity, so these two
			// factors cancel for drift and only drag is slowed tenfold.
			sensivity *= 0.1f;
			defaultSpeed *= 10;
		}
		
		view = false;
		orbitRadius2 = orbitRadius;
		
		far = new GameObject("Container2").transform;
		
		GameObject Container = new GameObject("Container");
		
		// A child named "Mothership" must exist under InteractiveObjectsContainer; otherwise
		// FindChild returns null and this line throws.
		Container.transform.position = InteractiveObjectsContainer.transform.FindChild("Mothership").gameObject.transform.position;
		
		target = InteractiveObjectsContainer.transform.FindChild("Mothership").gameObject.transform;
		
		realTarget = Container;
		
		realTarget.transform.position = target.position;
		
		transform.parent = Container.transform;
		
		newTarget = target;
		oldTarget = target;
		
		// For a 1024 × 768 resolution, aspect is 0.75 and latitudeSensivity becomes sensivity /
		// 0.75, about 1.33 × sensivity.
		float aspect = (float)Screen.currentResolution.height / (float)Screen.currentResolution.width;
		
		longitudeSensivity = sensivity;
		latitudeSensivity = longitudeSensivity / aspect;//多делим на соотношение сторон для того что бы оно одинаково  двигалось в линейной и ширенной
		
		movementCurve = AnimationCurve.EaseInOut(0,0,flyTime,1);
		longitude = -45f * Mathf.Deg2Rad;
		latitude = 75f * Mathf.Deg2Rad;
		relativePosition = SphericalToCartesian(longitude, latitude, orbitRadius);
		velocity = Vector2.zero;
		
		// Only layer 15 is hit by the tap-to-fly raycasts.
		mask = 1 << 15;
		
		FlurryAnalytics.Instance().LogEvent("mainscene_start");
		
	}
	
	LayerMask mask;
	private bool flyArmed;
	private GameObject FlyObj;
	
	void Update()
	{
		if(!goloAbout)
		{
			if(!view && isCanPress)
			{       
                //change radius on 2 touches zoom								
                if(Input.touchCount > 0)
                {
                    // Vector2.zero marks "no finger" for both stored touch positions, and the
                    // pinch check below relies on that.
                    if (Input.GetTouch(0).phase == TouchPhase.Began)
                    {
                        firstTouchPos = Input.GetTouch(0).position;
                    }

                    
                    if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
                    {
                        firstTouchPos = Vector2.zero;
                    }
                }
                
                if(Input.touchCount == 2)
                {
                    if (Input.GetTouch(1).phase == TouchPhase.Began)
                    {
                        secondTouchPos = Input.GetTouch(1).position;
                        oldOrbRad = orbitRadius;
                    }
                    
                    if(firstTouchPos != Vector2.zero && secondTouchPos != Vector2.zero)
                    {
                        // firstTouchPos keeps the first finger's start point, so the distance is
                        // measured from where the gesture began.
                        if(Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
                        {
                            Debug.Log("Moving first - " + firstTouchPos + " second - " + secondTouchPos);
                            
                            float firstDistance = Vector2.Distance(firstTouchPos, secondTouchPos);
                            float secondDistance = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
                            
                            // Example: fingers spread from 200 to 600 px on a 1024 px wide screen
                            // give 400 / 1024, about 0.39. This is scaled by sensivityZoom and
                            // subtracted from oldOrbRad, so spreading shrinks the radius.
                            float Change = (secondDistance - firstDistance) / Screen.width;
                            
                            Debug.Log("first  D - " + firstDistance + " second D - " + secondDistance + " Change - " + Change);
                            
                            if(Mathf.Abs(Change) > 0.0001f)
                            {
                                Debug.Log("Distatnse - " + Change);
                                changeRadius = true;
                                // Change below zero means the fingers moved closer, which raises
                                // the radius. Example: oldOrbRad 5, Change -0.2 and sensivityZoom
                                // 10 give 7, which the clamps below cut to maxOrbitRadius 6.
                                if(Change < 0)
                                {
                                    if(orbitRadius2 <= maxOrbitRadius)
                                    {
                                        orbitRadius2 = oldOrbRad - Change * sensivityZoom;
                                    }
                                    else
                                    {
                                        orbitRadius2 = maxOrbitRadius;
                                    }
                                }
                                
                                else if(orbitRadius2 >= minOrbitRadius)
                                {
                                    orbitRadius2 = oldOrbRad - Change * sensivityZoom;
                                }
                                
                                else
                                {
                                    orbitRadius2 = minOrbitRadius;
                                }
                                
                                if(orbitRadius2 > maxOrbitRadius)
                                {
                                    orbitRadius2 = maxOrbitRadius;
                                }
                                if(orbitRadius2 < minOrbitRadius)
                                {
                                    orbitRadius2 = minOrbitRadius;
                                }
                                Debug.Log("Orb rad - " + orbitRadius2);
                            }
                        }
                    }
                    
                    if(Input.GetTouch(1).phase == TouchPhase.Ended || Input.GetTouch(1).phase == TouchPhase.Canceled)
                    {
                        secondTouchPos = Vector2.zero;
                    }
                }
                // Each frame closes a deltaTime fraction of the gap, about 1/60 at 60 fps, so the
                // radius approaches its goal gradually; scroll zoom also passes here and so also
                // clears the pinch hint.
                if(Mathf.Abs(orbitRadius - orbitRadius2) > 0.001)
                {
                    changeRadius = true;
                    CheckForTutorPinch();
                    deltaFieldView += (orbitRadius2 - orbitRadius) / 2;
                    orbitRadius = Mathf.Lerp(orbitRadius, orbitRadius2, Time.deltaTime);
                }
			}
			if(Mathf.Abs(deltaFieldView) > 0.001)
			{
				deltaFieldView = Mathf.Lerp(deltaFieldView, 0, Time.deltaTime);
			}
			
			if(!view && isCanPress)
			{
				// Scroll down lowers orbitRadius2 and scroll up raises it, each only while the
				// value is still inside its limit.
				if(Input.GetAxis("Mouse ScrollWheel") < 0 && orbitRadius2 > minOrbitRadius)
				{
	        		orbitRadius2 += Input.GetAxis("Mouse ScrollWheel");
	        	}

	        	if(Input.GetAxis("Mouse ScrollWheel") > 0 && orbitRadius2 < maxOrbitRadius)
				{
	        		orbitRadius2 += Input.GetAxis("Mouse ScrollWheel");
	        	}
			}
			
			if(!view)
			{
				if(flying)
				{
					dt = Time.time - startTime;
					if(dt <=flyTime)
					{
						float s = movementCurve.Evaluate(dt);// in flyTime seconds f() will be 1
						// Evaluating at dt × 2 makes far reach the destination at half the flight.
						// With flyTime 2 at dt 0.5, far is at 0.5 of the way while the centre is
						// at about 0.156.
						if(dt <= (flyTime * 0.5f))
						{
							float multiplier = movementCurve.Evaluate(dt * 2);
							far.position = oldTarget.position * ( 1 - multiplier) + newTarget.position * multiplier;
							
							Camera.main.transform.LookAt(far.transform);
						}
						else
						{
							Camera.main.transform.LookAt(newTarget.transform);
						}
						realTarget.transform.position = oldTarget.position * (1 - s) + newTarget.position * s;
					}
					else
					{
						// The flight ends on the first frame past flyTime; on the next frame the
						// orbit branch snaps realTarget onto target.
						flying = false;
						target = newTarget;
						
						// Needs a child named "goloLook" under this transform. The current
						// position is kept so the camera can return to it.
						if(target.gameObject == goloObj)
						{
							goloAbout = true;
							oldLookPos = transform.position;
							goloLookPos = transform.FindChild("goloLook").transform.position;
						}
					}
				}
				else
				{
					// Keeps the centre on a target that moves.
					if(realTarget.transform.position != target.position)
					{
						realTarget.transform.position = target.position;
					}
				    
				    float longitudedelta = 0;
	                // Drag adds to the velocity instead of the angles, so the view keeps turning
	                // after release until damping stops it.
	                if(UnifiedInput.pressed() && isCanPress)
	                {
		        		
		            	Vector2 drag = UnifiedInput.position();
		            	longitudedelta = -drag.x * longitudeSensivity;
		            	float latitudedelta = drag.y * latitudeSensivity;
		            	velocity += new Vector2(latitudedelta, longitudedelta);                
		            	
		            	if(UnifiedInput.position().magnitude > 0.15f)
		            	{
		            		CheckForTutorSwipe();
		            	}
	                }
	                else
	                {
	                	// With no press, a steady push turns the view around the longitude axis.
	                	longitudedelta = defaultSpeed * Time.deltaTime * longitudeSensivity;
		            	velocity += new Vector2(0, longitudedelta);
	                }
				
					if(velocity.sqrMagnitude > boundary*boundary)
					{
						float deltaTime = Time.deltaTime;
						Vector2 prevVelocity = velocity;
						// Each frame scales velocity by (1 − deltaTime × damping): 0.02 s × 5
						// gives 0.9. If that factor reaches zero or less, the dot check stops the
						// motion instead of reversing it.
						velocity -= deltaTime * damping * velocity;
						if(Vector2.Dot(velocity, prevVelocity) <= 0)
						{
							velocity = Vector2.zero;
						}
						
						latitude   += deltaTime * velocity.x;
						longitude  += deltaTime * velocity.y;
						latitude = Mathf.Clamp(latitude, 0+boundary, Mathf.PI - boundary);
						// Wraps longitude into [0, 2π) so it stays bounded during endless drift.
						longitude = Mathf.Repeat(longitude, 2*Mathf.PI);
						relativePosition = SphericalToCartesian(longitude, latitude, orbitRadius);
					}
					
					if(changeRadius)
					{
						relativePosition = SphericalToCartesian(longitude, latitude, orbitRadius);
						changeRadius = false;
					}
					
					transform.position = realTarget.transform.position + relativePosition;
					transform.LookAt(realTarget.transform);
				}
			}
		}
		else
		{
			// Close-up mode: glide toward goloLookPos until ContinueFly clears showInfo, then
			// return three times faster. Within 0.01 of the old spot, leave the mode and fly back
			// to "Mothership"; showInfo is reset for the next visit.
			if(showInfo)
			{
				transform.position = Vector3.Lerp(transform.position, goloLookPos, Time.deltaTime);
            }
            else
            {
            	transform.position = Vector3.Lerp(transform.position, oldLookPos, 3 * Time.deltaTime);    
            	
            	float distance = Vector3.Distance(transform.position, oldLookPos);
            	
            	if(distance < 0.01f)
            	{
            		goloAbout = false;
            		
					FlyTo(InteractiveObjectsContainer.transform.FindChild("Mothership").gameObject);
					
					showInfo = true;
            	}
            }
		}
		
		#region flytoObj   
		// A press on a layer-15 collider arms the flight. The hit object needs a buildingRef
		// component, whose BuildingObject becomes the destination.
		if(Input.GetMouseButton(0) && isCanPress&& isCanFly && !flying)
		{
            Ray ray = camera.ScreenPointToRay (Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 1000, mask))
            {
                if(Input.GetMouseButtonDown(0))
                {
    				flyArmed = true;
    				FlyObj = hit.collider.transform.GetComponent<buildingRef>().BuildingObject;
                }
            }    
		}
		
		// The armed flight is cancelled once the pointer leaves the object or the movement exceeds
		// sensTapSwipe. It fires on mouse release or when the touch ends.
		if(flyArmed)
		{
      		Ray ray = camera.ScreenPointToRay (Input.mousePosition);
      		RaycastHit hit;
            if ((!Physics.Raycast(ray, out hit, 1000, mask))) flyArmed = false;
            if (UnifiedInput.position().magnitude > sensTapSwipe) flyArmed = false;
            if(flyArmed && Input.GetMouseButtonUp(0))
            {
            	FlyTo(FlyObj);
            	flyArmed = false;
            }
		
            // A release still armed flies once: the first release check disarms the second.
            if(flyArmed && Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                	FlyTo(FlyObj);
                	flyArmed = false;
                }
            }
		}
		#endregion
	}
	
	
	#region ship goloView
	
	/// <summary>
	/// Largest UnifiedInput.position() magnitude for which a press still counts as a tap.
	/// </summary>
	public float sensTapSwipe = 1f;
	/// <summary>
	/// While true, Update skips zoom and orbit and runs the close-up glide.
	/// </summary>
	public bool goloAbout = false;
	public GameObject goloObj;
	Vector3 goloLookPos;
	Vector3 oldLookPos;
	
	public void ContinueFly()
	{
		showInfo = false;
	}
	#endregion
	
	/// <summary>
	/// Each tutorial check clears its flag once and hides its hint when tutorControl is set, which
	/// then needs a TutorPictureController.
	/// </summary>
	private void CheckForTutorSwipe()
	{
		if(needSwipeForTutor)
		{
			needSwipeForTutor = false;
			if(tutorControl != null)
			{
				tutorControl.GetComponent<TutorPictureController>().HideSwipe();
			}
		}
	}
	
	public bool needSwipeForTutor;
	
	private void CheckForTutorPinch()
	{
		if(needPinchForTutor)
		{
			needPinchForTutor = false;
			if(tutorControl != null)
			{
				tutorControl.GetComponent<TutorPictureController>().HidePinch();
			}
		}
	}
	public bool needPinchForTutor;
	
	/// <summary>
	/// Starting a flight also starts a child DemoFlashGui's timer with 2, if one exists.
	/// </summary>
	private void CheckForTutorTap()
	{
		if(needTapForTutor)
		{
			needTapForTutor = false;
			if(tutorControl != null)
			{
				tutorControl.GetComponent<TutorPictureController>().HideTap();
			}
			
			//show timer
			if(gameObject.GetComponentInChildren<DemoFlashGui>() != null)
			{
				gameObject.GetComponentInChildren<DemoFlashGui>().StartTimer(2);
			}
		}
	}
	
	public bool needTapForTutor;
	
	public GameObject tutorControl;
	
	/// <summary>
	/// Zero blocks zoom, drag and tap input; any other value restores it.
	/// </summary>
	private void CanPressOrTap(int can)
	{
		if(can == 0)
		{
			isCanPress = false;
		}
		else
		{
			isCanPress = true;	
		}
	}
}
