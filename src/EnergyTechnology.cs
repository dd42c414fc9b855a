public class EnergyTechnology : AbstractCivilUpgrades
{
    /// <summary>
    /// bonusConstant is stored as BonusConstant. The effective bonus is BonusConstant times Level.
    /// </summary>
    public EnergyTechnology(int level, float bonusConstant)
        : base(level, bonusConstant)
    {
    }

    public EnergyTechnology()
        : this(0, 0)
    {
    }
}
