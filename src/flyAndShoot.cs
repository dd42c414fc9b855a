/*
 * Keeps a ship facing a centre object. When Attaker is set, the ship also orbits that centre
 * around an axis that drifts slowly.
 */
using UnityEngine;

public class flyAndShoot : MonoBehaviour
{
	public GameObject center;
	public float speed = 0.025f;
	public float change;
	public float change2;
	public float change3;
	public Vector3 vector1;
	public Vector3 vector2;
	public Vector3 vector3;
	Vector3 sumVector;
	public bool Attaker;

	// Use this for initialization
	void Start ()
	{
		if (center == null) {
			if (!Attaker) {
				// Defenders get a target from GetNewTargetA and attackers from GetNewTargetD.
				center = Camera.main.GetComponent<BattleController>().GetNewTargetA();
			} else {
				center = Camera.main.GetComponent<BattleController>().GetNewTargetD();
			}
		}
		// The period falls between 0.39 and 0.41 s, so instances drift out of step.
		float changePeriod = 0.4f + UnityEngine.Random.Range(-0.01f, 0.01f);
		InvokeRepeating("Change", 0, changePeriod);
	}

	// Update is called once per frame
	void Update ()
	{
		if (Attaker) {
			// Degrees per second equal speed times 1000; the default of 0.025 gives 25 degrees per
			// second.
			transform.RotateAround(center.transform.position, sumVector, speed * Time.deltaTime * 1000);
		}
		transform.LookAt(center.transform);
	}

	public void Change ()
	{
		vector1 = Vector3.forward * change3;
		vector2 = Vector3.up * change2;
		vector3 = Vector3.left * change;
		// The axis uses the values from before this call's random step.
		sumVector = (vector1 + vector2 + vector3).normalized;
		float step = UnityEngine.Random.Range(-0.01f, 0.01f);
		float step2 = UnityEngine.Random.Range(-0.01f, 0.01f);
		float step3 = UnityEngine.Random.Range(-0.01f, 0.01f);
		// Each coefficient takes a random step of up to ±0.01. Beyond ±1, only steps back toward
		// zero are applied, so the value stays close to the range [-1, 1].
		if (change > 1) {
			if (step < 0) {
				change += step;
			}
		} else if (change < -1) {
			if (step > 0) {
				change += step;
			}
		} else {
			change += step;
		}
		if (change2 > 1) {
			if (step2 < 0) {
				change2 += step2;
			}
		} else if (change2 < -1) {
			if (step2 > 0) {
				change2 += step2;
			}
		} else {
			change2 += step2;
		}
		if (change3 > 1) {
			if (step3 < 0) {
				change3 += step3;
			}
		} else if (change3 < -1) {
			if (step3 > 0) {
				change3 += step3;
			}
		} else {
			change3 += step3;
		}
	} 
}
