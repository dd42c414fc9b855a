/*
 * Rotates this GUI object to follow cam's local rotation relative to initialCamAngles, but only
 * while the main camera is not flying. When the gap is small and the mouse is held, the offset is
 * remembered and then eased away after release, so the GUI lags and catches up.
 */
using UnityEngine;

public class RotateFlashGui : MonoBehaviour {
		
	public Camera cam;
	public GameObject gui;
	public Vector3 curAngles;
	public Vector3 initialAngles;
	public Vector3 initialCamAngles;
	public float angleX;
	public float angleY;
	public float currentAngleY;
	public float currentAngleX;
	public float startOrbitRadius;
	public float startZ;
	public float startScale;
	
	
	void Update () 
	{
		
		if (Camera.main != null && Camera.main.enabled && !Camera.main.GetComponent<CameraFly>().flying)
		{
			angleX = -initialCamAngles.x + cam.transform.localEulerAngles.x;
			angleY = -initialCamAngles.y + cam.transform.localEulerAngles.y;
	
			// Wraps angles into (-180, 180], so 350° becomes -10°.
			if (angleX > 180)
			{
				angleX = angleX - 360f;
			}
	
			if (angleY > 180)
			{
				angleY = angleY - 360f;
			}
	

			// Gaps over 10° on x, and 15° on y below, apply the stored offset directly.
			if (Mathf.Abs(cam.transform.localEulerAngles.x - transform.eulerAngles.x) > 10)
			{
				curAngles.x = angleX - currentAngleX;
			}
			else
			{
				if (Input.GetMouseButton(0))
				{
					currentAngleX = cam.transform.localEulerAngles.x - transform.eulerAngles.x;
				}
				else
				{
					if (Mathf.Abs(currentAngleX) > 0.1f)
					{
						currentAngleX = Mathf.Lerp(currentAngleX, 0, Time.deltaTime);	
						curAngles.x = angleX - currentAngleX;
					}	
				}
			
			}
			

			
			if (Mathf.Abs(cam.transform.localEulerAngles.y - transform.eulerAngles.y) > 15)
			{
				curAngles.y = angleY - currentAngleY;
			}
			else
			{
				if (Input.GetMouseButton(0))
				{
				currentAngleY = cam.transform.localEulerAngles.y - transform.eulerAngles.y;
				}
				
				else
				{
				if (Mathf.Abs(currentAngleY) > 0.1f)
					{	
						currentAngleY = Mathf.Lerp(currentAngleY, 0, Time.deltaTime);
						curAngles.y = angleY - currentAngleY;
					}

				}
			}
		

			

        }
		// Runs every frame, so curAngles keeps its last value while the camera flies.
		transform.eulerAngles =  initialAngles + curAngles;
			
			
	}
	
	void LateUpdate()
	{
		
	}
}
