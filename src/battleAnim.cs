/*
 * Tilts obj from pointer input during a fight and eases it back to zero when the input is
 * released. The accumulated angles are kept within the min and max limits.
 */
using UnityEngine;

public class battleAnim : MonoBehaviour {

	Vector3 point;
	Quaternion viewPoint;
	public Quaternion startView;
	public float speed = 5;
	public Transform obj;
	public float maxX;
	public float minX;
	public float maxY;
	public float minY;
	Vector3 inputPos;
	public bool canRotate = true;
	Vector3 oldInputPos;
	Vector3 deltaInput;
	// Use this for initialization
	void Start ()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			// Cuts the rate to a tenth on iPhone, where input values are larger.
			speed *= 0.1f;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (BattleController.StartFight && canRotate) {
			Vector2 inputPoint;
			if (UnifiedInput.pressed())
			{
				inputPoint = UnifiedInput.position();
				// Axes are swapped: vertical input drives pitch and horizontal input drives yaw.
				// For example, speed 5, input x 10 and deltaTime 0.02 add 1 degree of yaw.
				inputPos.x += -inputPoint.y * speed * Time.deltaTime;
				inputPos.y += inputPoint.x * speed * Time.deltaTime;
			} else {
				// LerpAngle toward 0 removes about deltaTime of the remaining angle each frame, so
				// the view settles back to neutral.
				inputPos.x = Mathf.LerpAngle(inputPos.x, 0, Time.deltaTime);
				inputPos.y = Mathf.LerpAngle(inputPos.y, 0, Time.deltaTime);
			}
			inputPos.x = Mathf.Clamp(inputPos.x, minX, maxX);
			inputPos.y = Mathf.Clamp(inputPos.y, minY, maxY);
			obj.eulerAngles = inputPos;
		}
	}
}
