using UnityEngine;
public abstract class AbstractBuilding : AbstractEconomicsObjectModel
{
    /// <summary>
    /// Constructor with parameters.
    /// </summary>
    /// <param name="level">
    /// A <see cref="System.Int32"/>
    /// </param>
    /// <param name="energyConsumption">
    /// A <see cref="System.Int32"/>
    /// </param>
    protected AbstractBuilding(int level, int energyConsumption)
        : base(level)
    {
        EnergyConsumption = energyConsumption;
    }

    /// <summary>
    /// Parameterless constructor. Subclass constructors that don't chain to base(level,
    /// energyConsumption) run this one and start with EnergyConsumption 10 and Level 0.
    /// </summary>
    protected AbstractBuilding()
        : base(0)
    {
        EnergyConsumption = 10;
        Level = 0;
    }

    /// <summary>
    /// Property. Represents corresponding building energy consumption.
    /// 
    /// Specialization: Building model class.
    /// </summary>
    public int EnergyConsumption { get; set; }
}
