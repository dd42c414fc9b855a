/// <summary>
/// Drive research base whose speed and consumption bonuses both rise by 0.1 per level, so Level 5
/// gives 0.5 each, with no upgrading properties.
/// </summary>
public abstract class AbstractEngineUpgrades : AbstractScienceEntity
{
    protected AbstractEngineUpgrades(int level)
    {
        Level = level;
    }

    public float SpeedBonus
    {
        get
        {
            return Level * 0.1f;
        }
    }

    public float ConsumptionBonus
    {
        get
        {
            return Level * 0.1f;
        }
    }

    #region overrided
    public override string[] UpgradingProperties
    {
        get { return new string[0]; }
    }
    #endregion
}
