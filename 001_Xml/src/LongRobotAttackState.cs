/*
 * LongRobot attack state: each hook only calls the base action, so it adds no behaviour of its own
 * and never changes state.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class LongRobotAttackState : BiontBaseAction
{
    public LongRobotAttackState(EnemyActor eactor) : base(eactor, BiontState.Attack)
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
