/// <summary>
/// The upgrades and researches running on the server, in parallel arrays. status 1 marks a running
/// one; structureName is null when nothing runs.
/// </summary>
public class CurrentGradingAdapter
{
	public string[] structureName;
	public int[] status;
	public int[] gradeTimeRemaining;
	public int[] gradeTime;
}
