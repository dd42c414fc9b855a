/*
 * Research entity whose derived value is a fleet limit of Level plus one, so Level 0 allows 1 and
 * Level 3 allows 4.
 */
using UnityEngine;
internal class ComputerTechnology : AbstractScienceEntity
{
    public ComputerTechnology(int level)
    {
        Level = level;
    }
    public ComputerTechnology()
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

    public int MaximumFleetsAvailable
    {
        get
        {
            return Level + 1;
        }

    }
}
