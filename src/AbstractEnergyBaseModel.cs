using System;

using UnityEngine;
/// <summary>
/// ApplyUpgrade copies both EnergyProduction and EnergyConsumption from the blueprint into
/// instances of subclasses of this type.
/// </summary>
public abstract class AbstractEnergyBaseModel : AbstractBuilding
{
    /// <summary>
    /// Constructor with specific parameters.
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
    public AbstractEnergyBaseModel(int level, int energyProduction, int energyConsumption)
    {
        // There is no explicit base call, so AbstractBuilding's parameterless constructor runs
        // first. Its defaults of Level 0 and EnergyConsumption 10 are overwritten here.
        Level = level;
        EnergyProduction = energyProduction;
        EnergyConsumption = energyConsumption;
    }

    /// <summary>
    /// Represents energy production of this base.
    /// </summary>
    public int EnergyProduction { get; set; }
    /// <summary>
    /// Represents energy consumption for proper function of this base.
    /// </summary>
    public int energyConsumption { get { return EnergyConsumption; } set { EnergyConsumption = value; } }

    #region overrided

    public override string[] UpgradingProperties
    {
        get
        {
            return new string[]
						{
								"EnergyProduction",
								    "EnergyConsumption"
						};
        }
    }

    #endregion
}
