/*
 * Slow capital ship: Start gives speed 0.3, near distance 5, rotation 0.1 and approach-only
 * steering. ShouldDie sets slow fall forces (0.12, -0.25, spin 0.5), hides its shot object when
 * one is assigned and then hands over to ships with its runtime type.
 */
using UnityEngine;
using System;

public class battleShip : ships 
{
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
        //Modificators
        gravityForceX = 0.12f;
        gravityForceY = -0.25f;
        angularRangeVelocity = 0.5f;

        if (shot != null)
        {
            shot.SetActive(false);
        }

        base.ShouldDie(timer, choosen, GetType());
    }
}
