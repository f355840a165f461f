/*
 * Adds m_eneryPoint to the player's mount energy when the player touches this box.
 */
using UnityEngine;

public class MountEnergyBox : GameUnilt
{
    public float m_eneryPoint = 5; 
    protected override void OnHitByActor(GameActor actor, Collider other)
    {
        if(actor.IsPlayer)
        {
            print("获得5点能量值");
            actor.AddMountEnergyPoint(m_eneryPoint);
        }
    }
}
