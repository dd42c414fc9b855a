using System;
using UnityEngine;
/// <summary>
/// For every subclass, ApplyUpgrade copies ProductionPerHour and EnergyConsumption from the
/// blueprint.
/// </summary>
public abstract class AbstractResourceBaseModel : AbstractBuilding
{
    /// <summary>
    /// Method, that produces specific resource.
    /// </summary>
    /// <param name="step">
    /// A <see cref="System.Single"/>
    /// </param>
    public abstract void Produce(float step);
    /// <summary>
    /// Constructor with parameters.
    /// </summary>
    /// <param name="level">
    /// A <see cref="System.Int32"/>
    /// </param>
    /// <param name="productionPerHour">
    /// A <see cref="System.Int32"/>
    /// </param>
    /// <param name="energyConsumption">
    /// A <see cref="System.Int32"/>
    /// </param>
    protected AbstractResourceBaseModel(int level, int productionPerHour, int energyConsumption)
    {
        // AbstractBuilding's parameterless constructor runs first, so its default
        // EnergyConsumption of 10 is replaced by the argument here.
        Level = level;
        ProductionPerHour = productionPerHour;
        EnergyConsumption = energyConsumption;
    }

    public float ProductionPerHour { get; set; }

    public override string[] UpgradingProperties
    {
        get
        {
            return new string[]
						{
						
						    "ProductionPerHour",
						    
								"EnergyConsumption"
					    };
        }
    }
}
