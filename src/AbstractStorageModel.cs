/*
 * Building model holding a Capacity, which is its single upgrading property and the value
 * ApplyUpgrade copies from a same-typed blueprint.
 */
using UnityEngine;

public abstract class AbstractStorageModel : AbstractBuilding
{
    protected AbstractStorageModel(int level, int capacity)
    {
        Level = level;
        Capacity = capacity;
    }

    public int Capacity { get; set; }

    #region overrided
    public override string[] UpgradingProperties
    {
        get
        {
            return new string[]{
								"Capacity"
						};
        }
    }
    #endregion
}
