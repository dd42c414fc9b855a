using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Class, representing Economics-type game object, in other words
/// it's an object, that can be upgraded, produced, stulp.
/// </summary>
public abstract class AbstractEconomicsObjectModel
{
    #region Properties
    /// <summary>
    /// Level of an object.
    /// </summary>
    public int Level
    {
        get;
        set;
    }
    #endregion Properties

    public List<KeyValuePair<System.Type, int>> Dependencies;

    public abstract string[] UpgradingProperties { get; }


    /// <summary>
    /// Used to apply buff/upgrade to this game object.
    /// </summary>
    /// <param name="abstractModelBlueprint">Another instance, being as a reference.</param>
    /// <param name="type">Instance, that receives the upgraded values.</param>
    public void ApplyUpgrade(AbstractEconomicsObjectModel abstractModelBlueprint, AbstractEconomicsObjectModel type)
    {
        // The blueprint must have exactly the same runtime type as this object. Otherwise the
        // exception below is thrown and neither Level nor state changes.
        if (abstractModelBlueprint.GetType() == GetType())
        {
            // Level is raised on this object, but the copied values go into type, which can be a
            // different instance.
            Level++;

            // These checks are independent. A resource base gets ProductionPerHour here and also
            // EnergyConsumption from the building branch below.
            if (type.GetType().IsSubclassOf(typeof(AbstractResourceBaseModel)))
            {
                ((AbstractResourceBaseModel)type).ProductionPerHour = ((AbstractResourceBaseModel)abstractModelBlueprint).ProductionPerHour;
            }
            if (type.GetType().IsSubclassOf(typeof(AbstractScienceEntity)))
            {
            }
            if (type.GetType().IsSubclassOf(typeof(AbstractStorageModel)))
            {
                ((AbstractStorageModel)type).Capacity = ((AbstractStorageModel)abstractModelBlueprint).Capacity;
            }
            if (type.GetType().IsSubclassOf(typeof(AbstractEnergyBaseModel)))
            {
                ((AbstractEnergyBaseModel)type).EnergyProduction = ((AbstractEnergyBaseModel)abstractModelBlueprint).EnergyProduction;
            }
            if (type.GetType().IsSubclassOf(typeof(AbstractBuilding)))
            {
                ((AbstractBuilding)type).EnergyConsumption = ((AbstractBuilding)abstractModelBlueprint).EnergyConsumption;
            }
            

        }
        else
        {
            throw new Exception("Object of incompatible type used to upgrade instance of " + GetType().Name);
        }
        // Reached only after a successful upgrade, so the throw leaves state as it was.
        state = State.NORMAL;
    }

    private System.Collections.Generic.Dictionary<System.Type, System.Type>.Enumerator schet;
    private Type ter;
    /// <summary>
    /// Constructor with optional level.
    /// </summary>
    protected AbstractEconomicsObjectModel(int level = 0)
    {
        Level = level;
    }


    public AbstractEconomicsObjectController controll;

    public State state = State.NORMAL;

    /// <summary>
    /// Creates Building's Game Object after research being researched
    /// </summary>
    /// <param name="abstractEconomicsObjectModel">
    /// A <see cref="AbstractEconomicsObjectModel"/>
    /// </param>
    public void ShowBuilding(AbstractEconomicsObjectModel abstractEconomicsObjectModel)
    {
        // Entries are matched by comparing each dictionary value's ToString text with the given
        // model's. Every matching entry is handled, not just the first.
        schet = EntityManager.GetInstance()._buildManager._modelControllerPair.GetEnumerator();
        // The enumerator must advance once before Current is valid. The loop then advances once
        // per pass, so Count passes visit every pair.
        schet.MoveNext();

        for (int i = 0; i < EntityManager.GetInstance()._buildManager._modelControllerPair.Count; i++)
        {
            if (schet.Current.Value.ToString() == abstractEconomicsObjectModel.ToString())
            {
                ter = schet.Current.Key;
                
                // Finds the component of the matched key type under the InteractiveObjects scene
                // object.
                GameObject obj= GameObject.Find("InteractiveObjects").GetComponentInChildren(ter).gameObject;
                
                
                if (obj.GetComponentInChildren<Build_Upgrade>() != null)
                {
                // Only objects that carry a Build_Upgrade have their level set to 1.
                obj.GetComponentInChildren<Build_Upgrade>().setLevel(1);
                }
                Initiate[] g = (Initiate[])obj.GetComponentsInChildren<Initiate>();
                // Enables every Initiate component in the object's hierarchy, including nested
                // children.
                foreach (Initiate h in g)
                {
                    h.enabled = true;
                }
               
            }
            schet.MoveNext();
        }

    }
}
