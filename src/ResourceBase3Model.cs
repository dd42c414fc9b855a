/*
 * Resource building that adds to the shared TotalR3InStorages on each Produce call, for as long as
 * that total is below TotalR3Capacity.
 */
using UnityEngine;

public class ResourceBase3Model : AbstractResourceBaseModel
{
    public ResourceBase3Model(int level, int productionPerHour, int energyConsumption):base(level, productionPerHour, energyConsumption)
    {
    }
    public ResourceBase3Model()
        : base(0, 0, 0)
    {
    }
    public override void Produce(float step)
    {

        if (EntityManager.GetInstance().TotalR3InStorages < EntityManager.GetInstance().TotalR3Capacity)
        {
            // The hourly rate is scaled by the energy factor, divided by 3600 and multiplied by
            // step, so 1800 per hour with factor 1 and step 2 adds 1; the check runs before
            // adding, so one step can pass capacity.
            EntityManager.GetInstance().TotalR3InStorages += ProductionPerHour * EntityManager.GetInstance().TotalEnergyFactor / 3600f * step;
        }

    }

}
