using UnityEngine;

/// <summary>
/// The construction side of a building, on a child of it: the hologram, the built model and a
/// label. A building of level 0 exists only as its hologram, shown while the camera is at it
/// (setLevel) and hidden when the camera leaves (Hide). build_and_upgrade shows the hologram and
/// counts down the construction on the label; at zero, or on finish, the level rises by one and
/// the label shows it; on cancel it shows the level again. Until first told a level, the building
/// stays as it was placed.
/// </summary>
public class Build_Upgrade : MonoBehaviour
{
	public GameObject hologram;
	// The built building's mesh: a child, not the object that holds this component.
	public GameObject model;
	public TextMesh label;

	private int level;
	private bool hidden;
	private bool constructing;
	private float endTime;

	void Update ()
	{
		if (constructing)
		{
			float remaining = endTime - Time.time;
			if (remaining <= 0f)
			{
				constructing = false;
				level++;
				Refresh ();
			}
			else
			{
				label.text = Converter.timeFormat (Mathf.CeilToInt (remaining));
			}
		}
	}

	/// <summary>
	/// timeRemaining of totalTime seconds are left, e.g. (30, 30) for a construction just begun.
	/// The label counts down the time left.
	/// </summary>
	public void build_and_upgrade (float timeRemaining, float totalTime)
	{
		endTime = Time.time + timeRemaining;
		constructing = true;
		Refresh ();
		label.text = Converter.timeFormat (Mathf.CeilToInt (timeRemaining));
	}

	/// <summary>
	/// Ends the countdown in the next frame: the caller's setLevel gives the level before the
	/// upgrade (AbstractEconomicsObjectController raises it after), and the next Update adds one.
	/// </summary>
	public void finish ()
	{
		endTime = Time.time;
	}

	public void cancel ()
	{
		constructing = false;
		Refresh ();
	}

	public void setLevel (int level)
	{
		this.level = level;
		hidden = false;
		Refresh ();
	}

	/// <summary>
	/// The tutorial has no construction queue behind it, so the level is simply shown.
	/// </summary>
	public void setLevelTutor (int level)
	{
		setLevel (level);
	}

	/// <summary>
	/// Hides a building of level 0 when the camera leaves it; one under construction keeps its
	/// hologram.
	/// </summary>
	public void Hide (int level)
	{
		this.level = level;
		hidden = level == 0;
		Refresh ();
	}

	private void Refresh ()
	{
		model.SetActive (level > 0);
		hologram.SetActive (constructing || (level == 0 && !hidden));
		if (!constructing)
		{
			label.text = hidden ? "" : "Level " + level;
		}
	}
}
