using UnityEngine;

public class Storage1Model : AbstractStorageModel
{
    /// <summary>
    /// Constructor with parameters.
    /// </summary>
    /// <param name="level">
    /// A <see cref="System.Int32"/>
    /// </param>
    /// <param name="capacity">
    /// A <see cref="System.Int32"/>
    /// </param>
    public Storage1Model(int level, int capacity)
        : base(level, capacity)
    {
    }

    /// <summary>
    /// Level 0 and capacity 0. EnergyConsumption stays at AbstractBuilding's default of 10.
    /// </summary>
    public Storage1Model()
        : base(0, 0)
    {
    }

}
