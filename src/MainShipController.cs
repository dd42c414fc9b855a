/*
 * Main ship controller. It uses a GUIMain view in place of the popup and drives the ship's looping
 * animations on zoom. Its menu indices map to upgrade and navigation actions.
 */
using UnityEngine;

public class MainShipController : AbstractEconomicsObjectController
{
	/// <summary>
	/// Does not call base.Start, so the price fields, answ and TaskQueue are not set up here.
	/// GUIMain is assigned to View and shown at once, and the first child Animation starts
	/// MS_loopLong blended with MS_loop.
	/// </summary>
	protected override void Start()
    {
        this.gameObject.AddComponent<GUIMain>();
		View = this.gameObject.GetComponent<GUIMain>();
		View.Controller =this;
		View.isVisible = true;

        this.GetComponentInChildren<Animation>().Play("MS_loopLong");
        this.GetComponentInChildren<Animation>().Blend("MS_loop");
    }

    /// <summary>
    /// Indices 1 and 3 both call Upgrade. Index 0 calls GotoResource1Base, 2 calls GotoStorage and
    /// 4 calls BuyCredits. Other indices are ignored.
    /// </summary>
    public override void PerformActionAtIndex(int index)
    {
        switch (index)
        {
            case 0:
                GotoResource1Base();
                break;
            case 1:
                Upgrade();
                break;
            case 2:
                GotoStorage();
                break;
            case 3:
                Upgrade();
                break;
            case 4:
                BuyCredits();
                break;
            default:
                break;
        }
    }

    #region Override Methods Implementation
    public override void Upgrade()
    {
        //ЧАСТНЫЙ СЛУЧАЙ
    }

    public override void FinishUpgrade()
    {
    }

    public override void CancelUpgrade()
    {
    }

    public void BuyCredits()
    {
    }

    public override void ShowInfo()
    {
    }
    #endregion

    #region Additional methods
    public void GotoResource1Base()
    {
        
    }

    public void GotoResource2Base()
    {
       
    }

    public void GotoStorage()
    {
        
    }

    /// <summary>
    /// Swaps between the active loop and the disabled loop. The base controller calls it for the
    /// main ship at any level.
    /// </summary>
    protected override void animate(string type)
    {
		if (type == "ZoomIn") 
		{
			GetComponentInChildren<Animation> ().Stop ("MS_loopDisabled");
			GetComponentInChildren<Animation>().Blend("MS_loop");
		} 
		else if (type == "ZoomOut")
		{
			GetComponentInChildren<Animation> ().Stop ("MS_loop");
			GetComponentInChildren<Animation>().Blend("MS_loopDisabled");
		}
    }
    #endregion
}
