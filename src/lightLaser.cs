/*
 * Light-laser turret that aims through AbstractGuns; ShouldDie passes its runtime type to the
 * base.
 */
using System;
using UnityEngine;

public class lightLaser : AbstractGuns {

    public override void ShouldDie(float timer, int choosen, Type type)
    {
        base.ShouldDie(timer, choosen, GetType());
    }
}
