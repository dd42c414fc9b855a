/*
 * Research entity whose only derived value is a planet limit computed from Level.
 */
using UnityEngine;

internal class Astrophysics : AbstractScienceEntity
{

    public Astrophysics(int level)
    {
        Level = level;
    }

    public Astrophysics()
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

    public int MaximumNumberOfPlanets
    {
        get
        {
            // Integer division: Level 0 or 1 gives 1, and Level 4 gives 3.
            return Level / 2 + 1;
        }
    }
}
