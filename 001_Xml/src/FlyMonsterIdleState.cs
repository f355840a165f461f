/*
 * Idle state for the flying monster, registered under BiontState.Idle; every phase only defers to
 * BiontBaseAction.
 */
using UnityEngine;

public class FlyMonsterIdleState : BiontBaseAction
{
    public FlyMonsterIdleState(EnemyActor eactor)
        : base(eactor, BiontState.Idle)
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
