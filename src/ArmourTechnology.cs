/// <summary>
/// Battle upgrade with no extra state; its bonus comes from Level alone.
/// </summary>
public class ArmourTechnology : AbstractBattleUpgrades
{
    public ArmourTechnology(int level)
        : base(level)
    {
    }
    public ArmourTechnology()
        : this(0)
    {
    }
}
