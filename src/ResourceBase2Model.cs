/*
 * Resource building that adds to the shared TotalR2InStorages on each Produce call, for as long as
 * that total is below TotalR2Capacity.
 */
using UnityEngine;

public class ResourceBase2Model : AbstractResourceBaseModel
{
    public ResourceBase2Model(int level, int productionPerHour, int energyConsumption):base(level, productionPerHour, energyConsumption)
    {
    }
    public ResourceBase2Model()
        : base(0, 0, 0)
    {
    }
    public override void Produce(float step)
    {
        if (EntityManager.GetInstance().TotalR2InStorages < EntityManager.GetInstance().TotalR2Capacity)
        {
            // The hourly rate is scaled by the energy factor, divided by 3600 and multiplied by
            // step, so 7200 per hour with factor 0.5 and step 1 adds 1; the check runs before
            // adding, so one step can pass capacity.
            EntityManager.GetInstance().TotalR2InStorages += ProductionPerHour * EntityManager.GetInstance().TotalEnergyFactor / 3600f * step;
        }

    }

}
