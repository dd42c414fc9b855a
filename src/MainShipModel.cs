/*
 * Building model carrying only a level; energy consumption keeps the base default of 10, and no
 * upgrading properties are listed.
 */
using UnityEngine;

public class MainShipModel : AbstractBuilding
{
    public MainShipModel(int level)
    {
        Level = level;
    }
    public MainShipModel() : this(0)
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
