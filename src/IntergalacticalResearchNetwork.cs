/*
 * Research entity with no derived values or upgrading properties, so only its Level changes.
 */
using UnityEngine;

public class IntergalacticalResearchNetwork : AbstractScienceEntity
{

    public IntergalacticalResearchNetwork(int level)
    {
        Level = level;
    }

    public IntergalacticalResearchNetwork()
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
