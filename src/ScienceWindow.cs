/*
 * Each GUI pass lists every science entity with its level next to an Upgrade button. The button's
 * click has no effect in this class.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScienceWindow : MonoBehaviour {
    public bool IsVisible = false;
    /// <summary>
    /// Must be assigned before the first OnGUI pass, because the loop reads it without a null
    /// check.
    /// </summary>
    public  Dictionary<System.Type, AbstractScienceEntity> EconomicsEntityes;

    private void OnGUI()
    {
        foreach (KeyValuePair<System.Type, AbstractScienceEntity> pair in EconomicsEntityes)
        {
            GUILayout.Label(pair.Value.ToString() + pair.Value.Level);
            if (GUILayout.Button("Upgrade"))
            {
            }

        }
       
    }
}
