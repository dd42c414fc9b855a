/*
 * Base for research entities, which start at level 0 unless a subclass constructor sets Level.
 */
using UnityEngine;

public abstract class AbstractScienceEntity : AbstractEconomicsObjectModel
{
    protected AbstractScienceEntity()
        :
                base(0)
    {
    }
}
