/// <summary>
/// The answer to an upgrade, accelerate, cancel or ship order, and the local answer of
/// ConditionsChecker. shipAmount is the number of ships the server granted.
/// </summary>
public class UpgradeAnswerAdapter
{
	public bool mAnswer;
	public string mAnswerDescription;
	public int shipAmount;
}
