/*
 * Goblin idle state: every hook only calls the base action, so it never leaves Idle by itself and
 * another caller must change the state.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class GoblinIdleState : BiontBaseAction
{
    public GoblinIdleState(EnemyActor eactor) : base(eactor, BiontState.Idle)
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
