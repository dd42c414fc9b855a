/// <summary>
/// Engine upgrade with no extra state; both of its bonuses come from Level.
/// </summary>
public class CombustionDrive : AbstractEngineUpgrades
{
    public CombustionDrive(int level)
        : base(level)
    {
    }
    public CombustionDrive()
        : this(0)
    {
    }
}
