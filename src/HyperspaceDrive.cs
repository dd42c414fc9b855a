/// <summary>
/// Engine upgrade with no extra state; both of its bonuses come from Level.
/// </summary>
public class HyperspaceDrive : AbstractEngineUpgrades
{
    public HyperspaceDrive(int level)
        : base(level)
    {
    }
    public HyperspaceDrive()
        : this(0)
    {
    }
}
