/*
 * Slow capital ship: Start sets speed 0.3, near distance 5, rotation 0.1 and approach-only
 * steering. ShouldDie hides its shot object when one is assigned, keeps the inherited fall forces
 * and then hands over to ships.
 */
using UnityEngine;
using System;

public class battleCruzer : ships {

    public GameObject shot;

    protected override void Start()
    {
        base.Start();
        fwdSpeed = 0.3f;
        nearDistanse = 5;
        rotationSpeed = 0.1f;
        needLookAt = false;
        needCloser = true;
        needRotateAround = false;
    }

    public override void ShouldDie(float timer, int choosen, Type type)
    {

        if (shot != null)
        {
            shot.SetActive(false);
        }

        base.ShouldDie(timer, choosen, GetType());
    }
}
