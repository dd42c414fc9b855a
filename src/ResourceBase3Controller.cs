/*
 * Deuterium synthesiser controller. Its actions forward to the base controller's requests using
 * this type, and zooming switches between its start and out animations over a looping clip.
 */
using UnityEngine;

public class ResourceBase3Controller : AbstractEconomicsObjectController {
    protected override void Start()
    {
        base.Start();
        Name = "Deuter Synthes";
    }

    /// <summary>
    /// Index 0 opens the popup, 1 upgrades, 2 cancels and 3 accelerates. Other indices are ignored.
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
            // RB_loop plays for any type string. Only ZoomIn and ZoomOut then stop the opposite
            // clip and blend in the matching one, so any other string plays just the loop.
            GetComponentInChildren<Animation>().Play("RB_loop");
            if (type == "ZoomIn") 
            {
                GetComponentInChildren<Animation>().Stop("RB_out");
                GetComponentInChildren<Animation>().Blend("RB_Start");
            } 
            else if (type == "ZoomOut")
            {
                GetComponentInChildren<Animation>().Stop("RB_Start");
                GetComponentInChildren<Animation>().Blend("RB_out");
            }
    }
}
