/*
 * Drives a projectile toward a target. On start it sets speed and turn rate by warp mode and
 * schedules a fallback self-destruct. Each frame it turns and moves toward the target, then
 * triggers the explosion when close. autodestruct moves the explosion to the projectile, plays it,
 * randomly enables debris and hides the projectile.
 */
using UnityEngine;

public class RocketScript : MonoBehaviour
{
    public Transform target;
    public float speed;
    public float maneuverability;
    public GameObject rocket;
    public ParticleSystem explosion;
    public bool warp;
    public int chance = 3;
    public bool once;
    public bool explosionImmediately;
    public bool act;
    public float dlina;

    public void Start()
    {
        // The projectile stays hidden unless act is set.
        rocket.SetActive(false);
        if (act)
        {
            once = false;
            rocket.SetActive(true);
        explosion.gameObject.SetActive(false);
            rocket.transform.position = this.transform.position;
            // если не варп ракета двигается нормально
            if (warp == false)
            {
                speed = 5f;
                maneuverability = 7f;
                // Cancelling first drops any self-destruct already pending before the new one is
                // scheduled.
                CancelInvoke("autodestruct");
                Invoke("autodestruct", 7f);
            }
            // если варп - летит долго, но быстра€ет
            else
            {
                speed = 2f;
                maneuverability = 0.2f;
                // Warp rockets start slow and sluggish, and warpp raises speed to 7 and turn rate
                // to 10 after 2 seconds. If nothing closer triggers first, they self-destruct at
                // 5.5 seconds.
                Invoke("warpp", 2f);
                CancelInvoke("autodestruct");
                Invoke("autodestruct", 5.5f);
            }
        }
    }

    private void Update()
    {
        if (act && target != null)
        {
            // Slerp by maneuverability times deltaTime turns part of the way each frame; at 60 fps
            // with maneuverability 7, that is about 0.117 of the remaining angle. Vector3.back is
            // the up hint for LookRotation.
            rocket.transform.rotation = Quaternion.Slerp(rocket.transform.rotation,
              Quaternion.LookRotation(-(rocket.transform.position) + target.position, Vector3.back),
              maneuverability * Time.deltaTime);
            // запускаем снар€п (примен€ем к нему дополнительные параметры переменной speed)
            rocket.transform.Translate(Vector3.forward * Time.deltaTime * speed, Space.Self);

            dlina = Vector3.Distance(rocket.transform.position, target.transform.position);
            // в случае ракет пушка взрываетс€ сразу
            if (explosionImmediately)
            {
                // The once flag lets the close-range check fire only on the first frame inside
                // range.
                if (!once)
                {
                    if (dlina < 0.5f)
                    {
                        once = true;
                        // Inside 0.5 units the projectile explodes at once, and the timed
                        // self-destruct is cancelled so it does not fire a second time.
                        autodestruct();
                        CancelInvoke("autodestruct");
                    }
                }
            }
            // все остальные взрывают через рандомное врем€
            else
            {
                if (!once)
                {
                    if (dlina < 2f)
                    {
                        once = true;
                        CancelInvoke("autodestruct");
                        // Inside 2 units the explosion is rescheduled to 0.10 to 0.15 seconds
                        // later, replacing the fallback timer.
                        Invoke("autodestruct", Random.Range(0.10f, 0.15f));
                    }
                }
            }
        }
    }

    void autodestruct()
    {
        if (this.gameObject != null)
        {
            explosion.transform.position = rocket.transform.position;
            explosion.gameObject.SetActive(true);
            explosion.Play();

            // The integer Random.Range excludes its upper bound, so with chance 3 debris appears
            // in one explosion out of three.
            if (Random.Range(0, chance) == 0)
                explosion.transform.FindChild("derbis").gameObject.SetActive(true);
            else
                explosion.transform.FindChild("derbis").gameObject.SetActive(false);
            // Only the projectile is hidden; the explosion stays active so its effect can finish.
            rocket.SetActive(false);
        }
    }
    private void warpp() // ускор€емс€ при варпе
    {
        speed = 7f;
        maneuverability = 10;
    }


}
