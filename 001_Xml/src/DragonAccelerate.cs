/*
 * Pickup that, when a PlayerControl touches it, starts dragon acceleration with the configured
 * duration and speed.
 */
using UnityEngine;

public class DragonAccelerate : GameUnilt
{
    public float dragonAcceLastTime = 8;
    public float dragonAcceSpeed = 25;
    protected override void OnHitByActor(GameActor actor, Collider other)
    {
        if (actor is PlayerControl)
        {
            actor.m_flags.SetHitDragAcce(dragonAcceLastTime, dragonAcceSpeed);
        }
    }
}
