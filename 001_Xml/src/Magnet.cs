/*
 * Pickup that gives a PlayerControl the magnet effect for magnetLastTime with radius
 * magnetRadious, then hides itself.
 */
using UnityEngine;

public class Magnet : GameUnilt
{
    //磁铁的属性类型
    public float magnetLastTime = 10;
    public float magnetRadious = 4;
    protected override void OnHitByActor(GameActor actor, Collider other)
    {
        if (actor is PlayerControl)
        {
            actor.m_flags.SetHitMagnet(magnetLastTime, magnetRadious);
            
            GameHelper.SetActiveSafely(gameObject, false);
        }
    }
}
