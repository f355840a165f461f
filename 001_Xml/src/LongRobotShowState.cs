/*
 * LongRobot show state: the hooks only call the base action, and the entry movement and the switch
 * to SpecialShow come from LongRobotController's tweens.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class LongRobotShowState : BiontBaseAction
{
    public LongRobotShowState(EnemyActor eactor) : base(eactor, BiontState.Show)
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
