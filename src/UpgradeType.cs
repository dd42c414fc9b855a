/// <summary>
/// The kind of a finished upgrade reported to the quests: done in time, or accelerated. Quest JSON
/// sends these as numbers.
/// </summary>
public enum UpgradeType
{
	Upgrade = 0,
	Accelerate = 1,
}
