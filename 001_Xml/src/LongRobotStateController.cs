/*
 * Sets up the LongRobot state machine. SetInit fills the animation name table after the base setup
 * and registers four action objects. SetChangeState refuses any change once the robot is in Death.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class LongRobotStateController : BiontStateController
{
    public LongRobotStateController()
    {
    }

    public override void Awake()
    {
        base.Awake();
    }

    public override void Update()
    {
        base.Update();
    }

    public override void SetInit()
    {
        base.SetInit();
        // The trailing numbers mark indices; this table holds only four names, with Death at index
        // 3.
        animationsName = new string[] {
            "Show",//0
            "SpecialShow",
            "Idle",//2
            "Death",//3
         
        };
        SetRegistAction();
    }

    public override void SetRegistAction()
    {
        base.SetRegistAction();
        SetAddAction(new LongRobotIdleState(this.eActor));
        SetAddAction(new LongRobotAttackState(this.eActor));
        SetAddAction(new LongRobotShowState(this.eActor));
        SetAddAction(new LongRobotSpecialShowState(this.eActor));
    }

    public override void SetChangeState(BiontState newstate)
    {
        // Death returns before the base call, so once dead the robot ignores every further state
        // request.
        switch(this.curState)
        {
            case BiontState.Show:
                break;
            case BiontState.SpecialShow:
                break;
            case BiontState.Idle:
                break;
            case BiontState.Death:
                return;
            default:
                break;
        }
        base.SetChangeState(newstate);
    }
}
