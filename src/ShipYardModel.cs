/*
 * Building model with no upgrading properties; the parameterless constructor gives level 0 and
 * zero energy consumption, while the other constructor takes both values.
 */
using UnityEngine;

internal class ShipYardModel : AbstractBuilding
{

    /// <summary>
    /// Constructor without parameters.
    /// </summary>
    public ShipYardModel()
        : base(0, 0)
    {
    }

    public ShipYardModel(int level, int energyConsumption):base(level,energyConsumption)
    {

    }

    #region overrided
    public override string[] UpgradingProperties
    {
        get { return new string[0]; }
    }
    #endregion
}
