/*
 * Holds the fixed labels of a research menu: three left-menu group names and, at the same index,
 * each group's button labels and a RightMenuState for its layout. Getters look them up by index.
 */
using UnityEngine;

public class GUIResearchLabLabels
{
    private string[] leftMenuLables;
    private string[][] rightMenuLables;
    private RightMenuState[] rightMenuStates;



    public GUIResearchLabLabels()
    {
        leftMenuLables = new string[]{"Engine Technology", "Defence Technology", "Assault Technology"};

        // Groups of 5, 5 and 6 labels, in the order of leftMenuLables.
        rightMenuLables = new string[][]
        {
            new string[]
            {
                "Hyperspace Technology", 
                "Hyperspace Drive", 
                "Combustion Drive", 
                "Impulse Drive", 
                "Astrophys"
            },

            new string[]
            {
                "Computer Technology",
                "Shielding Technology",
                "Armour Technology",
                "Energy Technology",
                "Research Network"

            },

            new string[]
            {
                "Espionage Technology",
                "Weapon Technology",
                "Laser Technology", 
                "Ion Technology", 
                "Plasma Technology",
                "Graviton Technology"

            },
            
        };
        // FiveButtons, FiveButtons and SixButtons match those group sizes.
        rightMenuStates = new RightMenuState[]
        {
            RightMenuState.FiveButtons,
            RightMenuState.FiveButtons,
            RightMenuState.SixButtons,
        };
    }

    public string[] getRigthLables(int currentActiveMenu)
    {
        // Logs the requested index before the lookup; valid indexes are 0 to 2, and the stored
        // array itself is returned.
        Debug.Log(currentActiveMenu);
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
