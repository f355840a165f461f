/*
 * LongRobot idle state: each hook only calls the base action, so the robot stays idle until
 * another caller changes the state.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class LongRobotIdleState : BiontBaseAction
{
    public LongRobotIdleState(EnemyActor eactor) : base(eactor, BiontState.Idle)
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
