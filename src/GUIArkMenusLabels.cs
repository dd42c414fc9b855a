/// <summary>
/// Holds the fixed English labels of a two-level menu: four left-menu group names and, for each
/// group at the same index, its right-menu button labels and a RightMenuState naming the button
/// layout. Each getter returns the stored array or value for an index.
/// </summary>
public class GUIArkMenusLabels
{
    private string[] leftMenuLables;
    private string[][] rightMenuLables;
    private RightMenuState[] rightMenuStates;


    public GUIArkMenusLabels()
    {
        leftMenuLables = new string[]{"Resource Buildings", "Energy", "Warfare", "Facilities"};

        // Entry i belongs to leftMenuLables[i]; the groups hold 6, 3, 5 and 4 labels.
        rightMenuLables = new string[][]
        {
            new string[]
            {
                "Titanium mine", 
                "Silicium Mine", 
                "Helium Synthes", 
                "Metal Storage", 
                "Crystal Storage", 
                "Deuter Storage"
            },

            new string[]
            {
                "Solar Plant", 
                "Nuclear Reactor", 
                "Solar Satelite"
            },
            new string[]
            {
                "Missile Silo", 
                "Small Shield Dome", 
                "Large Shield Dome", 
                "Anti-Balistic Missile", 
                "Interplanetary Missiles"
            },
            new string[]
            {
                "Research Laboratory", 
                "Robotics Factory", 
                "Nanite Factory", 
                "ShipYard"
            },
            
        };
        // Each state matches its group's size, with TreeButtons for the three-label group.
        rightMenuStates = new RightMenuState[]
        {
            RightMenuState.SixButtons,
            RightMenuState.TreeButtons,
            RightMenuState.FiveButtons,
            RightMenuState.FourButtons,
        };
    }

    public string[] getRigthLables(int currentActiveMenu)
    {
        // Valid indexes are 0 to 3; the stored array itself is returned, so a caller changing it
        // changes later results.
        return rightMenuLables[currentActiveMenu];
    }

    public string[] getLeftLables()
    {
        return leftMenuLables;
    }

    public RightMenuState getRightMenuState(int currentActiveMenu)
    {
        return rightMenuStates[currentActiveMenu];
    }

}
