/*
 * Building model created at level 0 with zero energy consumption and no upgrading properties.
 */
using UnityEngine;
internal class ResearchLabModel : AbstractBuilding
{
    /// <summary>
    /// Constructor without parameters.
    /// </summary>
    public ResearchLabModel()
        : base(0, 0)
    {
    }
    #region overrided
    public override string[] UpgradingProperties
    {
        get { return new string[0]; }
    }
    #endregion
}
