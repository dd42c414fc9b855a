/*
 * Unity script for the object labelled Weapon Technology: PerformActionAtIndex turns indices 0 to
 * 3 into info, upgrade, cancel and finish, and the upgrade steps hand this class's runtime type to
 * the base Virt routines.
 */
using UnityEngine;

public class WeaponsTechnologyController : AbstractEconomicsObjectController
{

    protected override void Start()
    {
        base.Start();
        // Assigned after base.Start, so this label overrides any Name set during base start-up.
        Name = "Weapon Technology";
    }
    #region Methods

    /// <summary>
    /// Method, that causes corresponding behaviour upon
    /// specified index.
    /// </summary>
    /// <param name="index">
    /// A <see cref="System.Int32"/>
    /// </param>
    public override void PerformActionAtIndex(int index)
    {
        // Any other index falls to default and is ignored.
        switch (index)
        {
            case 0:
                ShowInfo();
                break;
            case 1:
                Upgrade();
                break;
            case 2:
                CancelUpgrade();
                break;
            case 3:
                FinishUpgrade();
                break;
            default:
                break;
        }
    }

    public override void FinishUpgrade()
    {
        FinishUpgradeVirt(GetType());
    }

    public override void CancelUpgrade()
    {
        CancelUpgradeVirt(GetType());
    }

    public override void Upgrade()
    {
        UpgradeVirt(GetType());
    }

    /// <summary>
    ///     Shows popup GUI.
    /// </summary>
    public override void ShowInfo()
    {
        // Relies on a GenericPopup on this GameObject; without one, GetComponent yields null and
        // this line throws.
        gameObject.GetComponent<GenericPopup>().isVisible = true;
    }

    protected override void animate(string type)
    {

    }
    #endregion
}
