/*
 * Civil upgrade with a second per-level bonus, SecondAttributeConstant times Level, so a constant
 * of 2 at Level 3 gives 6.
 */
using UnityEngine;
public class PlasmaTechnology : AbstractCivilUpgrades
{
    public PlasmaTechnology(int level, float firstAtributeConstant, int secondAtributeConstant)
        : base(level, firstAtributeConstant)
    {
        // The second constant arrives as an int and is stored as a float.
        SecondAttributeConstant = secondAtributeConstant;
    }
    public PlasmaTechnology()
        : this(0, 0, 0)
    {
    }

    public float SecondAttributeConstant
    {
        get;
        set;
    }

    public float SecondAttributeBonus
    {
        get
        {
            return SecondAttributeConstant * Level;
        }
    }
}
