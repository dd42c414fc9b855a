/// <summary>
/// Holds the fixed shipyard menu text: four left-menu captions and, for each left index, the
/// captions of its right menu and the RightMenuState layout for them. Index i in rightMenuLables
/// and in rightMenuStates describes the same right menu.
/// </summary>
public class ShipYardMenusLabels
{
	private string[] leftMenuLables;

	private string[][] rightMenuLables;

	private RightMenuState[] rightMenuStates;

	public ShipYardMenusLabels ()
	{
		this.leftMenuLables = new string[] {
			"Resource Buildings",
			"Energy",
			"Warfare",
			"Facilities"
		};
		this.rightMenuLables = new string[][] {
			new string[] {
				"Light F.",
				"Heavy F.",
				"Cruser"
			},
			new string[] {
				"BattleShip",
				"Bat.Cruser",
				"Bomber",
				"Destroyer"
			},
			new string[] {
				"L.Trans",
				"Heavy Tr.",
				"Spyship",
				"Resycle"
			},
			new string[] {
				"Rocket",
				"L.Laser",
				"H.Laser",
				"Ion Canon",
				"Gauss",
				"Plasma"
			}
		};
		// Each state matches its caption count: 3, 4, 4 and 6 entries.
		this.rightMenuStates = new RightMenuState[] {
			RightMenuState.TreeButtons,
			RightMenuState.FourButtons,
			RightMenuState.FourButtons,
			RightMenuState.SixButtons
		};
	}

	/// <summary>
	/// Takes an index from 0 to 3; any other value throws IndexOutOfRangeException. The stored
	/// array itself is returned, so a caller that changes its elements changes them for every later
	/// caller.
	/// </summary>
	public string[] getRigthLables (int currentActiveMenu)
	{
		return this.rightMenuLables [currentActiveMenu];
	}

	public string[] getLeftLables ()
	{
		return this.leftMenuLables;
	}

	public RightMenuState getRightMenuState (int currentActiveMenu)
	{
		return this.rightMenuStates [currentActiveMenu];
	}
}
