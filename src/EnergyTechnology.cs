public class EnergyTechnology : AbstractCivilUpgrades
{
    /// <summary>
    /// attributeBonus is stored as BonusConstant. The effective bonus is BonusConstant times Level.
    /// </summary>
    public EnergyTechnology(int level, float attributeBonus)
        : base(level, attributeBonus)
    {
    }

    public EnergyTechnology()
        : this(0, 0)
    {
    }
}
