/*
 * Light-fighter group behaviour on top of ships. Start sets movement tuning, starts a repeating
 * Change call and puts each cell's hoMove path mover into a disabled, looping state. Attackers
 * keep look-at, approach and orbit steering off, while defenders only look at their target. Update
 * switches on path movement for attacker cells in the first frame that StartFight is true, and
 * after that pauses or resumes every mover each frame to follow the flag.
 */
using UnityEngine;
using System;

public class LigthFigthers : ships
{
    public int pathNumber = 0;
    bool once;

    protected override void Start()
    {
        pathNumber = 0;
        base.Start();
        fwdSpeed = 1.8f;
        nearDistanse = 40;
        rotationSpeed = 2.3f;
        // The period varies by up to 0.01 s per group, so groups started in the same frame drift
        // out of step.
        InvokeRepeating("Change", 0, 0.2f + UnityEngine.Random.Range(-0.01f, 0.01f));
        once = true;

        // Movers stay disabled here; only attacker cells are enabled in Update once the fight
        // starts, so defender cells never follow their path.
        for (int i = 0; i < cells.Count; i++)
        {
            if (cells[i] != null)
            {
                hoMove curentMove = cells[i].GetComponent<hoMove>();
                curentMove.enabled = false;
                curentMove.looptype = hoMove.LoopType.loop;
                curentMove.closePath = true;
                curentMove.onStart = true;
                curentMove.moveToPath = true;
                curentMove.orientToPath = false;
                curentMove.speed = 3;
            }
        }

        if (Attaker)
        {
            needLookAt = false;
            needCloser = false;
            needRotateAround = false;
        }
        else
        {

            needLookAt = true;
            needCloser = false;
            needRotateAround = false;
        }


    }

    protected override void Update()
    {
        base.Update();
        // The once flag makes the enabling run a single time, in the first frame of the fight.
        if (once && BattleController.StartFight)
        {
            once = false;
            if (Attaker)
            {
                for (int i = 0; i < cells.Count; i++)
                {
                    if (cells[i] != null)
                    {
                        cells[i].GetComponent<hoMove>().orientToPath = true;
                        cells[i].GetComponent<hoMove>().enabled = true;
                    }
                }
            }
        }

        // Runs every frame, so toggling StartFight with the V key freezes and resumes all path
        // movement.
        if (!BattleController.StartFight)
        {
            for (int i = 0; i < cells.Count; i++)
            {
                if (cells[i] != null)
                {
                    cells[i].GetComponent<hoMove>().Pause();
                }
            }

        }
        else
        {
            for (int i = 0; i < cells.Count; i++)
            {
                if (cells[i] != null)
                {
                    cells[i].GetComponent<hoMove>().Resume();
                }
            }
        }
    }

    /// <summary>
    /// Uses stronger fall forces (0.7, -1.2) and a wider spin range (2) than the capital ships'
    /// 0.12, -0.25 and 0.5, then hands over to ships with this object's runtime type.
    /// </summary>
    public override void ShouldDie(float timer, int choosen, Type type)
    {
        //Modificators
        gravityForceX = 0.7f;
        gravityForceY = -1.2f;
        angularRangeVelocity = 2f;

        base.ShouldDie(timer, choosen, GetType());
    }

}
