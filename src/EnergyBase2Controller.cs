/*
 * Nuclear Reactor controller. It routes the info, upgrade, cancel and accelerate actions to the
 * base controller's requests using its own type, and it has no zoom animation.
 */
using UnityEngine;

public class EnergyBase2Controller : AbstractEconomicsObjectController{
    protected override void Start()
    {
        base.Start();
        Name = "Nuclear Reactor";
    }

    /// <summary>
    /// Index 0 shows the info popup, 1 upgrades, 2 cancels and 3 accelerates. Other indices do
    /// nothing.
    /// </summary>
    public override void PerformActionAtIndex(int index)
    {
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
        FinishUpgradeVirt(this.GetType());
    }

    public override void CancelUpgrade()
    {
        CancelUpgradeVirt(this.GetType());
    }

    public override void Upgrade()
    {
        UpgradeVirt(this.GetType());
    }

    public override void ShowInfo()
    {
        this.gameObject.GetComponent<GenericPopup>().isVisible = true;
    }


    protected override void animate(string type)
    {
    }

}
