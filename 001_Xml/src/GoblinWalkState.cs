/*
 * Goblin walk state: all three hooks only call the base action, and the movement itself comes from
 * the goblin controller's FixedUpdate.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class GoblinWalkState : BiontBaseAction
{
    public GoblinWalkState(EnemyActor eactor) : base(eactor, BiontState.Walk)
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
