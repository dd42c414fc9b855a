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
    /// <param name="target">Instance, that receives the upgraded values.</param>
    public void ApplyUpgrade(AbstractEconomicsObjectModel abstractModelBlueprint, AbstractEconomicsObjectModel target)
    {
        // The blueprint must have exactly the same runtime type as this object. Otherwise the
        // exception below is thrown and neither Level nor state changes.
        if (abstractModelBlueprint.GetType() == GetType())
        {
            // Level is raised on this object, but the copied values go into target, which can be a
            // different instance.
            Level++;

            // These checks are independent. A resource base gets ProductionPerHour here and also
            // EnergyConsumption from the building branch below.
            if (target.GetType().IsSubclassOf(typeof(AbstractResourceBaseModel)))
            {
                ((AbstractResourceBaseModel)target).ProductionPerHour = ((AbstractResourceBaseModel)abstractModelBlueprint).ProductionPerHour;
            }
            if (target.GetType().IsSubclassOf(typeof(AbstractScienceEntity)))
            {
            }
            if (target.GetType().IsSubclassOf(typeof(AbstractStorageModel)))
            {
                ((AbstractStorageModel)target).Capacity = ((AbstractStorageModel)abstractModelBlueprint).Capacity;
            }
            if (target.GetType().IsSubclassOf(typeof(AbstractEnergyBaseModel)))
            {
                ((AbstractEnergyBaseModel)target).EnergyProduction = ((AbstractEnergyBaseModel)abstractModelBlueprint).EnergyProduction;
            }
            if (target.GetType().IsSubclassOf(typeof(AbstractBuilding)))
            {
                ((AbstractBuilding)target).EnergyConsumption = ((AbstractBuilding)abstractModelBlueprint).EnergyConsumption;
            }
            

        }
        else
        {
            throw new Exception("Object of incompatible type used to upgrade instance of " + GetType().Name);
        }
        // Reached only after a successful upgrade, so the throw leaves state as it was.
        state = State.NORMAL;
    }

    private System.Collections.Generic.Dictionary<System.Type, System.Type>.Enumerator pairEnumerator;
    private Type controllerType;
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
        pairEnumerator = EntityManager.GetInstance()._buildManager._modelControllerPair.GetEnumerator();
        // The enumerator must advance once before Current is valid. The loop then advances once
        // per pass, so Count passes visit every pair.
        pairEnumerator.MoveNext();

        for (int i = 0; i < EntityManager.GetInstance()._buildManager._modelControllerPair.Count; i++)
        {
            if (pairEnumerator.Current.Value.ToString() == abstractEconomicsObjectModel.ToString())
            {
                controllerType = pairEnumerator.Current.Key;
                
                // Finds the component of the matched key type under the InteractiveObjects scene
                // object.
                GameObject building= GameObject.Find("InteractiveObjects").GetComponentInChildren(controllerType).gameObject;
                
                
                if (building.GetComponentInChildren<Build_Upgrade>() != null)
                {
                // Only objects that carry a Build_Upgrade have their level set to 1.
                building.GetComponentInChildren<Build_Upgrade>().setLevel(1);
                }
                Initiate[] initiates = building.GetComponentsInChildren<Initiate>();
                // Enables every Initiate component in the object's hierarchy, including nested
                // children.
                foreach (Initiate initiate in initiates)
                {
                    initiate.enabled = true;
                }
               
            }
            pairEnumerator.MoveNext();
        }

    }
}
