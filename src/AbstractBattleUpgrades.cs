/// <summary>
/// Battle research base whose AtributeBonus grows by 0.1 per level, so Level 3 gives 0.3, and which
/// lists no upgrading properties.
/// </summary>
public abstract class AbstractBattleUpgrades : AbstractScienceEntity
{
    protected AbstractBattleUpgrades(int level)
    {
        Level = level;
    }

    public override string[] UpgradingProperties
    {
        get { return new string[0]; }
    }

    public float AtributeBonus
    {
        get
        {
            return 0.1f * Level;
        }
    }
}
