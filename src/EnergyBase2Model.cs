using System;
using UnityEngine;

public class EnergyBase2Model : AbstractEnergyBaseModel
{
    /// <summary>
    /// Constructor with parameters.
    /// </summary>
    /// <param name="level">
    /// A <see cref="System.Int32"/>
    /// </param>
    /// <param name="energyProduction">
    /// A <see cref="System.Int32"/>
    /// </param>
    /// <param name="energyConsumption">
    /// A <see cref="System.Int32"/>
    /// </param>
    public EnergyBase2Model(int level, int energyProduction, int energyConsumption)
        : base(level, energyProduction, energyConsumption)
    {
    }

    /// <summary>
    /// Starts at level 0 with zero production and zero consumption. The zero replaces
    /// AbstractBuilding's default consumption of 10.
    /// </summary>
    public EnergyBase2Model()
        : base(0, 0, 0)
    {
    }
}
