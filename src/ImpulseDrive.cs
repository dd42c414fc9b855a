/// <summary>
/// Engine upgrade with no extra state; both of its bonuses come from Level.
/// </summary>
public class ImpulseDrive : AbstractEngineUpgrades
{
    public ImpulseDrive(int level)
        : base(level)
    {
    }

    public ImpulseDrive() : base(0)
    {
    }
}
