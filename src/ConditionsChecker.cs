/*
 * Decides whether an economy object upgrade or a ship build may go ahead. It compares a looked-up
 * or given Price against the storage totals held by the EntityManager singleton. It then checks
 * the minimum levels of other objects found under its interactive-objects controller, and checks
 * either free staff or the ship queue length. CheckConditions returns a plain bool, while the
 * CheckAll methods return an UpgradeAnswerAdapter whose mAnswer and mAnswerDescription carry the
 * outcome.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ConditionsChecker
{
    /// <summary>
    /// Passes only when every resource price for level model.Level + 1 is at or below its storage
    /// total. On failure it also sets GUIMain.statusText.
    /// </summary>
    public static bool CheckConditions(AbstractEconomicsObjectModel model, int level)
    {
        EntityManager em = EntityManager.GetInstance();
        Price price = AdaptersManager.Instance().UpgradePriceForObjectLevel(model.GetType(), model.Level + 1);
        if (price.R1Amount <= em.TotalR1InStorages && price.R2Amount <= em.TotalR2InStorages && price.R3Amount <= em.TotalR3InStorages)
            return true;
        else
        {
            GUIMain.statusText = "Not enough resourses";
            return false;
        }
    }

    /// <summary>
    /// Runs three checks in a fixed order (resources, dependencies, free staff) and never returns
    /// early between them, so every check runs. When several fail, mAnswer is false and
    /// mAnswerDescription holds the message of the last failing one; for example, too few resources
    /// plus no free worker yields "Haven't available worker".
    /// </summary>
    public static UpgradeAnswerAdapter CheckAllConditions(AbstractEconomicsObjectModel model, int level)
    {
        UpgradeAnswerAdapter answerToUpgrade = new UpgradeAnswerAdapter();
        answerToUpgrade.mAnswer = true;
        EntityManager em = EntityManager.GetInstance();
        Price price = AdaptersManager.Instance().UpgradePriceForObjectLevel(model.GetType(), model.Level + 1);
        if (price.R1Amount > em.TotalR1InStorages || price.R2Amount > em.TotalR2InStorages || price.R3Amount > em.TotalR3InStorages)
        {
            answerToUpgrade.mAnswerDescription = "Not enough resourses";
            answerToUpgrade.mAnswer = false;
        }
        bool dependencyCheck = true;
        // Each dependency pairs a component type, looked up among the interactive objects'
        // children, with the minimum level it must have. The loop stops at the first one below its
        // minimum, so with needs (A, 2), (B, 3) and A at level 1, B is never looked up.
        if (model.Dependencies.Count > 0)
        {
            for (int i = 0; i < model.Dependencies.Count; i++)
            {
                Component dependencyController = em.InteractiveObjectsController.GetComponentInChildren(model.Dependencies[i].Key);
                int dependsLevel = dependencyController.GetComponent<AbstractEconomicsObjectController>().Model.Level;
                if (dependsLevel < model.Dependencies[i].Value)
                {
                    dependencyCheck = false;
                    break;
                }
            }
        }
        if (!dependencyCheck)
        {
            answerToUpgrade.mAnswerDescription = "Requiremens are not met";
            answerToUpgrade.mAnswer = false;
        }
        // Index 0 of the returned list is read as free workers and index 1 as free scientists;
        // subclasses of AbstractScienceEntity need a scientist, every other model needs a worker.
        List<int> freeStaff = em.TaskQueue.getAvaliableWorkerAndScientistInQueue();
        if (model.GetType().IsSubclassOf(typeof(AbstractScienceEntity)))
        {
            if (freeStaff[1] == 0)
            {
                answerToUpgrade.mAnswerDescription = "Haven't available scientists";
                answerToUpgrade.mAnswer = false;
            }
        }
        else
        {
            if (freeStaff[0] == 0)
            {
                answerToUpgrade.mAnswerDescription = "Haven't available worker";
                answerToUpgrade.mAnswer = false;
            }
        }

        return answerToUpgrade;
    }

    public static float GetGradeTime(AbstractEconomicsObjectModel model)
    {
        return 0;
    }

    /// <summary>
    /// Same resource and dependency checks as for upgrades, but with the price and dependency list
    /// passed in; instead of a staff check, it looks at the length of the ship build queue.
    /// </summary>
    internal static UpgradeAnswerAdapter CheckAllConditionsForShip(Price price, List<KeyValuePair<Type, int>> DependenseForShip)
    {
        UpgradeAnswerAdapter answerToUpgrade = new UpgradeAnswerAdapter();
        answerToUpgrade.mAnswer = true;
        EntityManager em = EntityManager.GetInstance();
        if (price.R1Amount > em.TotalR1InStorages || price.R2Amount > em.TotalR2InStorages || price.R3Amount > em.TotalR3InStorages)
        {
            answerToUpgrade.mAnswerDescription = "Not enough resourses";
            answerToUpgrade.mAnswer = false;
        }
        bool dependencyCheck = true;
        if (DependenseForShip.Count > 0)
        {
            for (int i = 0; i < DependenseForShip.Count; i++)
            {
                Component dependencyController = em.InteractiveObjectsController.GetComponentInChildren(DependenseForShip[i].Key);
                int dependsLevel = dependencyController.GetComponent<AbstractEconomicsObjectController>().Model.Level;
                if (dependsLevel < DependenseForShip[i].Value)
                {
                    dependencyCheck = false;
                    break;
                }
            }
        }
        if (!dependencyCheck)
        {
            answerToUpgrade.mAnswerDescription = "Requiremens are not met";
            answerToUpgrade.mAnswer = false;
        }
        // With 2 queued builds the check passes; with 3 or more it fails with "Queue full".
        if (em.TaskQueue._buildShipQueue.Count >= 3)
        {
            answerToUpgrade.mAnswerDescription = "Queue full";
            answerToUpgrade.mAnswer = false;
        }
        return answerToUpgrade;
    }
}
