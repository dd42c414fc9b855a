/// <summary>
/// Civil upgrade whose bonus is the given constant times Level, and 0 by default.
/// </summary>
public class IonTechnology : AbstractCivilUpgrades
{
    public IonTechnology(int level, float attributeConstant)
        : base(level, attributeConstant)
    {
    }

    public IonTechnology()
        : this(0, 0)
    {
    }
}
