/*
 * Building model carrying only a level; energy consumption keeps the base default of 10, and no
 * upgrading properties are listed.
 */
using UnityEngine;

public class Fabric2Model : AbstractBuilding
{
    public Fabric2Model(int level)
    {
        Level = level;
    }

    public Fabric2Model() : this(0)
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
