/*
 * Sets up the boss robot's state machine. SetInit fills the animation name table after the base
 * setup and then registers one action object per state. SetChangeState blocks every change once
 * the robot is in Death.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class GayRobotStateController : BiontStateController
{
    public GayRobotStateController()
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
        // The trailing numbers give each entry's index; empty strings hold places for states that
        // have no animation name here.
        animationsName = new string[] {
            "Show",//0
            string.Empty,
            "Idle",//2
            "Attack",//3
            "Death",//4
            string.Empty,
            "Attack2",//6
            string.Empty,
            "Attack3",//8
        };
        SetRegistAction();
    }

    public override void SetRegistAction()
    {
        base.SetRegistAction();
        SetAddAction(new GayRobotAttack2State(this.eActor));
        SetAddAction(new GayRobotAttack3State(this.eActor));
        SetAddAction(new GayRobotAttackState(this.eActor));
        SetAddAction(new GayRobotDeathState(this.eActor));
        SetAddAction(new GayRobotIdleState(this.eActor));
        SetAddAction(new GayRobotShowState(this.eActor));

    }

    /// <summary>
    /// Only the current state is checked. From Death the call returns before the base runs, so a
    /// dead robot stays dead; every other case falls through to the base change.
    /// </summary>
    public override void SetChangeState(BiontState newstate)
    {
        switch(this.curState)
        {
            case BiontState.Show:
                break;
            case BiontState.Idle:
                break;
            case BiontState.Attack:
                break;
            case BiontState.Death:
                return;
            case BiontState.Attack2:
                break;
            case BiontState.Attack3:
                break;
            default:
                break;
        }
        base.SetChangeState(newstate);
    }
}
