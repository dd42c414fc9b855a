/// <summary>
/// Research base whose bonus is a stored per-level constant times Level, with an empty list of
/// upgrading properties.
/// </summary>
public abstract class AbstractCivilUpgrades : AbstractScienceEntity
{
    protected AbstractCivilUpgrades(int level, float bonusConstant)
    {
        Level = level;
        BonusConstant = bonusConstant;
    }
    protected AbstractCivilUpgrades()
        : this(0, 0)
    {
    }
    public float BonusConstant { get; set; }

    public float AttributeBonus
    {
        get
        {
            // Grows linearly: BonusConstant 0.05 at Level 4 gives 0.2, while the parameterless
            // constructor leaves both at 0, so the bonus is 0.
            return BonusConstant * Level;
        }
    }

    public override string[] UpgradingProperties
    {
        get
        {
            return new string[]{
            };
        }
    }
}
