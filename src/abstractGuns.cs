/*
 * Turret base for defence structures. Start records the rotation of the first child, the turret
 * head, and finds cannon/mouth, which serves as an aiming helper. While searchForTarget is set and
 * mainTarget has cells, the target is its first cell: the mouth is pointed at it and the head
 * eases toward that rotation. With no target, the head eases back to its start rotation at half
 * speed.
 */
using UnityEngine;

public abstract class AbstractGuns : Army
{
    public Transform cannonRotationTrans;

    public float speedRotation = 5f;

    public bool searchForTarget = true;

    public enum SearchType
    {
        always,
        beforeShooting
    };

    public SearchType searching;
    
    Quaternion startRotation;

    float timer;

    protected virtual void Start()
    {
        startRotation = transform.GetChild(0).rotation;
        cannonRotationTrans = this.transform.FindChild("cannon").FindChild("mouth").transform;
        cannonRotationTrans.rotation = transform.GetChild(0).rotation;
    }

    protected virtual void Update()
    {
        if (searchForTarget)
        {
            if (mainTarget)
            {
                if (mainTarget.GetComponent<Army>().cells.Count > 0)
                {
                    target = mainTarget.GetComponent<Army>().cells[0].gameObject;
                }

                if (target)
                {
                    cannonRotationTrans.LookAt(target.transform);

                    // Frame-rate-scaled easing: at speedRotation 5 and 60 fps the head closes
                    // about 8% of the gap each frame.
                    transform.GetChild(0).rotation = Quaternion.Lerp(transform.GetChild(0).rotation, cannonRotationTrans.rotation, Time.deltaTime * speedRotation);
                    // Once this turret is no longer alive, aiming stops and target is cleared, so
                    // the head drifts back to rest.
                    if (!alive)
                    {
                        searchForTarget = false;
                        target = null;
                    }
                }
            }
        }
        if (!target)
        {
            transform.GetChild(0).rotation = Quaternion.Lerp(transform.GetChild(0).rotation, startRotation, Time.deltaTime * 0.5f * speedRotation);
        }
    }
    
}
