/*
 * Pickup that equips a shield on a PlayerControl for m_shieldTime on contact.
 */
using UnityEngine;

/// <summary>
/// 护盾
/// </summary>
public class Shield : GameUnilt
{

    public float m_shieldTime = 10;
    protected override void OnHitByActor(GameActor actor, Collider other)
    {
        if (actor is PlayerControl)
        {
            actor.m_flags.EquipShield(m_shieldTime, true);
        }
    }
 
}
