/// <summary>
/// Research entity with no derived values or upgrading properties; only Level varies.
/// </summary>
public class SpyTechnology : AbstractScienceEntity
{
    public SpyTechnology(int level)
    {
        Level = level;
    }

    public SpyTechnology()
        : this(0)
    {
    }

    public override string[] UpgradingProperties
    {
        get
        {
            return new string[0];
        }
    }
}
