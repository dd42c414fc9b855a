/// <summary>
/// Battle upgrade with no extra state; its bonus comes from Level alone.
/// </summary>
public class ShieldingTechnology : AbstractBattleUpgrades
{
    public ShieldingTechnology(int level)
        : base(level)
    {
    }
    public ShieldingTechnology()
        : this(0)
    {
    }
}
