/*
 * Research entity with no derived values or upgrading properties; only its Level changes.
 */
using UnityEngine;
public class GravitronTechnology : AbstractScienceEntity
{
    public GravitronTechnology(int level)
    {
        Level = level;
    }

    public GravitronTechnology()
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
