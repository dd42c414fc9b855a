/*
 * Drives one harvester through a repeating loop: it parks beside an asteroid with its laser
 * effects on, then visits the storage's EnteringPoint, Entering, Exiting and ExitingPoint objects
 * before taking the next asteroid. Update chooses each phase by the current target's name. A ship
 * arrives when it is closer than one frame's travel, and holding then pauses movement until
 * holdingTime has passed at an asteroid, or RotationTime elsewhere. Storage is found by the name
 * ResBase(Clone), and asteroids come from AsteroidManager.
 */
using UnityEngine;

public class ShipMoving : MonoBehaviour {
    public float maxSpeed;
    public float acceleration;

    public GameObject Storage;

    public bool toStorage;

    public float rotationSpeed;

    public float CurrentSpeed { get { return currentSpeed; } }
    public float MaxSpeed { get { return maxSpeed; } }
    public float currentSpeed;

    public GameObject target;
    public bool selected;

	public bool holding;
	public float holdingTime;
    public float RotationTime;
    public float startHoldingTime;
	
	public float HarvestingDistance;
	public Vector3 _harvestingPoint;
	
    public Vector3 _targetPosition;
    public GameObject _asteroid;
    public AsteroidManager asteroidManager;
    public bool _timeSetted;
	
	IHarvestingEffect[] _harvestingEffects;

    void Start() {
        // Affiliates the parameters with something px/s.
        maxSpeed = Random.Range(0.45f, 0.6f);
        acceleration = Random.Range(0.025f, 0.035f);

        asteroidManager =FindObjectOfType(typeof(AsteroidManager)) as AsteroidManager;
		Storage=GameObject.Find("ResBase(Clone)");
		
		// Picked once per ship from the six unit axes, so every visit parks the ship on the same
		// side of its asteroid, HarvestingDistance away.
		_harvestingPoint=GetHarvestingPoint();
		
        if (toStorage == true)
        {
            _targetPosition = Storage.GetComponent<Waipoints>().GetEnteringPoint().transform.position;
        }
        else
        {
            target = _asteroid;
            _asteroid = asteroidManager.GetTargetAsteroid(Storage.transform.position);
            if (target != null)
            {
                _targetPosition = target.transform.position+_harvestingPoint*HarvestingDistance;
            }
        }
        holding = false;

        // Layer collision settings are global, so this call disables contacts between all objects
        // on layer 8, not just between ships.
        Physics.IgnoreLayerCollision(8, 8);
		
		// The LaserBeam array is stored as IHarvestingEffect[], which needs LaserBeam to implement
		// that interface.
		_harvestingEffects = this.gameObject.GetComponentsInChildren<LaserBeam>();
    }

    void Update() {
        // if current ship doesn't have selected target
        if (selected != true)
        {
            // This class sets selected to true only here, so once the first asteroid is found,
            // later targets come from the ExitingPoint step.
            _asteroid = asteroidManager.GetTargetAsteroid(GameObject.Find("ResBase(Clone)").transform.position);
            if (_asteroid != null)
            {
                target = _asteroid;
                _targetPosition = target.transform.position+_harvestingPoint*HarvestingDistance;
                selected = true;
            }
        }
        // With no asteroid found yet, the ship waits where it is and searches again next frame.
        if (target == null)
        {
            return;
        }

        // Recomputed every frame so the ship follows a moving target; only asteroids get the side
        // offset.
        if (target.name == "Asteroid") {
            _targetPosition = target.transform.position+_harvestingPoint*HarvestingDistance;
        } else {
			_targetPosition = target.transform.position;
		}
		
		
        // Arrival means being within one frame's travel: speed 0.5 at deltaTime 0.02 gives 0.01
        // units. At speed 0 the test fails, and the second clause always holds because a distance
        // is never negative.
        if ((Vector3.Distance(transform.position, _targetPosition) < (currentSpeed * Time.deltaTime)) && (Vector3.Distance(transform.position, _targetPosition) > (-currentSpeed * Time.deltaTime)))
        {
            switch (target.name)
            {
                case "Asteroid":
                    // _timeSetted makes these first-arrival steps run once per stop; it is cleared
                    // when the ship leaves for the next waypoint.
                    if (!_timeSetted)
                    {
                        startHoldingTime = Time.time;
                        _timeSetted = true;
                        holding = true;
                        this.gameObject.GetComponent<PlaySounds>().PlaySound();
						
                    }
					
					_harvestingEffects = this.gameObject.GetComponentsInChildren<LaserBeam>();
					
                    if (holding) {
                        transform.position = _targetPosition;
                        
						foreach(IHarvestingEffect effect in _harvestingEffects) {
							effect.SetDistance(HarvestingDistance);
							effect.Activate();
							effect.SetTargetPosition(target.transform);
						}
						

                        // After the snap above, this direction equals
                        // -_harvestingPoint*HarvestingDistance and points at the asteroid's
                        // centre; with the offset up and a distance of 2 it is (0,-2,0).
                        Look(transform.position-_targetPosition-_harvestingPoint*HarvestingDistance);
                    }
                    else {

						foreach(IHarvestingEffect effect in _harvestingEffects) {
							effect.Deactivate();
						}

						// Reached only after the timer check below has cleared holding, on a frame
						// after holdingTime has run out.
						target = Storage.GetComponent<Waipoints>().GetEnteringPoint();
						_targetPosition = target.transform.position;
						_timeSetted = false;
						currentSpeed = 0;
						
						
						
						this.gameObject.GetComponent<PlaySounds>().StopSound();
                    }
					
                    break;
                case "EnteringPoint":
                    if (!_timeSetted)
                    {
                        currentSpeed = 0;
                        startHoldingTime = Time.time;
                        _timeSetted = true;
                        holding = true;
                    }
                    if (holding) {
                        Look(Storage.GetComponent<Waipoints>().GetEntering().transform.position-transform.position);
                        transform.parent = Storage.transform;
                    }
                    else {
                        target = Storage.GetComponent<Waipoints>().GetEntering();
						_targetPosition = target.transform.position;
						_timeSetted = false;
                    }
                    break;
                case "Entering":
                    if (!_timeSetted)
                    {
                        currentSpeed = 0;
                        startHoldingTime = Time.time;
                        _timeSetted = true;
                        holding = true;
                    }
                    if (holding) {
						currentSpeed=0;
                    }
                    else {
                        target = Storage.GetComponent<Waipoints>().GetExiting();
						_targetPosition = target.transform.position;
						_timeSetted = false;
                    }
                    break;
                case "Exiting":
                    if (!_timeSetted)
                    {
                        currentSpeed = 0;
                        startHoldingTime = Time.time;
                        _timeSetted = true;
                        holding = true;
                    }
                    if (holding) {
                        Look(transform.position - Storage.GetComponent<Waipoints>().GetExitingPoint().transform.position);
						currentSpeed=0;
                    }
                    else {
                        target = Storage.GetComponent<Waipoints>().GetExitingPoint();
						_targetPosition = target.transform.position;
						_timeSetted = false;
                    }
                    break;
                case "ExitingPoint":
					// Same order as in Start. holding is cleared, so the ship starts moving this
					// same frame. With no asteroid from the last request, it stays at ExitingPoint
					// and takes the next request's on a later frame.
					if (_asteroid != null)
					{
						target = _asteroid;
					}
					_asteroid = asteroidManager.GetTargetAsteroid(Storage.transform.position);
                    holding = false;
                    toStorage = false;
					_timeSetted=false;
                    transform.parent = GameObject.Find("InteractiveObjects").transform;
                    break;
                    
                default: break;
            }
        }

        // Timers are checked after the switch, so a hold that ends this frame lets the ship move
        // now and change target at a later arrival check.
        if ((target.name == "Asteroid") && holding)
        {
            if (Time.time - startHoldingTime > holdingTime)
            {
                holding = false;
            }
        }
        if ((target.name != "Asteroid") && holding)
        {
            
            if (Time.time - startHoldingTime > RotationTime)
            {
                holding = false;
            }
        }

        if (!holding)
        {
            Move(_targetPosition);
            Look(_targetPosition - transform.position);
        }



        // Runs every frame that has a target, even while holding, and can pass MaxSpeed by one
        // step, for example 0.499 + 0.03 * 0.05 = 0.5005.
        if (currentSpeed < MaxSpeed)
        {
            currentSpeed += acceleration * Time.deltaTime;
        }
    }

    void Look(Vector3 direction) {
        // A zero direction is skipped because LookRotation needs a non-zero vector. Example:
        // rotationSpeed 5 at deltaTime 0.02 turns a tenth of the remaining angle each frame.
        if (direction != Vector3.zero) {
            Quaternion targetRotation = Quaternion.LookRotation (direction);
            transform.rotation = Quaternion.Slerp (transform.rotation, targetRotation, Time.deltaTime * rotationSpeed);
        }
    }

    void Move(Vector3 destination) {
        // MoveTowards never overshoots, so a ship within one step lands exactly on the destination
        // and the next arrival test sees a distance of 0.
        transform.position = Vector3.MoveTowards (transform.position, destination, currentSpeed * Time.deltaTime);
    }
	
	private Vector3 GetHarvestingPoint() {
		// The integer Random.Range excludes its upper bound, so side is 0 to 5 and the default
		// case is not reached.
		int side=Random.Range(0,6);
		switch (side)
        {
            case 0:
                return Vector3.up;
            case 1:
                return (-1*Vector3.up);
            case 2:
				return Vector3.right;
            case 3:
                return (-1*Vector3.right);
            case 4:
                return Vector3.forward;
            case 5:
                return (-1*Vector3.forward);
            default: return Vector3.up;
        }
	}
}
