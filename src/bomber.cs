/*
 * Slowest approaching ship: Start gives speed 0.2, near distance 5, rotation 0.1 and approach-only
 * steering. ShouldDie sets slow fall forces (0.12, -0.25, spin 0.5) before the base death.
 */
using UnityEngine;
using System;

public class bomber : ships
{

    protected override void Start()
    {
        base.Start();
        fwdSpeed = 0.2f;
        nearDistanse = 5;
        rotationSpeed = 0.1f;
        needLookAt = false;
        needCloser = true;
        needRotateAround = false;
    }
    
    public override void ShouldDie(float timer, int choosen, Type type)
    {
        //Modificators
        gravityForceX = 0.12f;
        gravityForceY = -0.25f;
        angularRangeVelocity = 0.5f;

        base.ShouldDie(timer, choosen, GetType());
    }
}
