/*
 * Death state for the GayBoss; each phase only defers to BiontBaseAction, and the controller
 * blocks any change out of Death.
 */
using UnityEngine;

public class GayBossDeathState : BiontBaseAction
{
    public GayBossDeathState(EnemyActor eactor)
        : base(eactor, BiontState.Death)
    {

    }

    public override void SetStateBegin()
    {
        base.SetStateBegin();
        
    }

    public override void SetStateLast()
    {
        base.SetStateLast();
    }

    public override void SetStateEnd()
    {
        base.SetStateEnd();
    }
}
