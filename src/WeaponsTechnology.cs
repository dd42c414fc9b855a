/// <summary>
/// Battle upgrade with no extra state; its bonus comes from Level alone.
/// </summary>
public class WeaponsTechnology : AbstractBattleUpgrades
{
    public WeaponsTechnology(int level) : base(level)
    {
    }
    public WeaponsTechnology()
        : this(0)
    {
    }
}
