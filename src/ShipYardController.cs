using UnityEngine;
/// <summary>
/// Script, that controls Shipyard View Game Object and acts like 
/// interface between ShipyardModel and ShipyardView.
/// </summary>
public class ShipYardController : AbstractEconomicsObjectController
{
    public GameObject shipPoint;

    protected override void Start()
    {
        base.Start();
        // Start runs once per component lifetime, so one GUIShips is added each time this
        // controller starts.
        this.gameObject.AddComponent<GUIShips>();
        // A GenericPopup must already be on this object; this line sets its Controller to this
        // one.
        gameObject.GetComponent<GenericPopup>().Controller = this;
        Name = "Shipyard";

        // GameObject.Find returns null if no active object named shipPoint exists.
        shipPoint = GameObject.Find("shipPoint");
    }

    /// <summary>
    /// Method, that causes corresponding behaviour upon
    /// specified index.
    /// </summary>
    /// <param name="index">
    /// A <see cref="System.Int32"/>
    /// </param>
    public override void PerformActionAtIndex(int index)
    {
        // Index 0 shows info, 1 starts an upgrade, 2 cancels it and 3 finishes it. Any other index
        // does nothing.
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
        gameObject.GetComponent<GenericPopup>().isVisible = true;
    }

    protected override void animate(string type)
    {

    }
}
