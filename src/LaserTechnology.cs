/*
 * Research entity with no derived values or upgrading properties; only Level varies.
 */
using UnityEngine;
public class LaserTechnology : AbstractScienceEntity
{
    public LaserTechnology(int level)
    {
        Level = level;
    }
    
    public LaserTechnology()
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
