/*
 * Crystal Mine controller. It uses the base controller's upgrade flow keyed by its own type and
 * adds a zoom-in animation with a short-lived particle effect.
 */
using UnityEngine;

public class ResourceBase2Controller : AbstractEconomicsObjectController
{
    protected override void Start()
    {
        base.Start();
        Name = "Crystal Mine";
    }

    /// <summary>
    /// Index 0 shows the info popup, 1 upgrades, 2 cancels and 3 accelerates. Any other index does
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

    /// <summary>
    /// Only ZoomIn has an effect, and the base calls this only once the mine is above level 0.
    /// </summary>
    protected override void animate(string type)
    {
        if (type == "ZoomIn")
        {
            GetComponentInChildren<Animation>().Play("RB2_recycling_RotateDiamond");
            // The spawned effect is destroyed after 1.6 s, so repeated zooms do not pile up
            // copies.
            Destroy(Instantiate(Resources.Load("e_ResBase2_2"), transform.position, transform.rotation), 1.6f);
        }
    }

}
