using UnityEngine;

/// <summary>
/// A shield dome, unseen until shots strike it. The shots set hit on each frame they strike; the
/// dome shows and stays lit for glowTime after the last strike.
/// </summary>
public class shield : MonoBehaviour
{
	public bool hit;
	public float glowTime = 0.3f;

	private float _lastHitTime = -1000f;

	void Start ()
	{
		renderer.enabled = false;
	}

	void Update ()
	{
		if (hit)
		{
			hit = false;
			_lastHitTime = Time.time;
			renderer.enabled = true;
		}
		else if (Time.time - _lastHitTime > glowTime)
		{
			renderer.enabled = false;
		}
	}
}
