/*
 * Builds the goblin's state machine. SetInit fills the animation name table after the base setup
 * and registers six action objects. SetChangeState passes every request on to the base.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class GoblinStateController : BiontStateController
{
    public GoblinStateController()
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
        // The trailing numbers mark each entry's index, and empty strings hold places with no
        // animation. Unlike the boss robot's table there is no Death entry, and SpecialShow sits
        // at index 1.
        animationsName = new string[] {
            "Show",//0
            "SpecialShow",
            "Idle",//2
            "Attack",//3
            string.Empty,
            "Walk",//5
            string.Empty,
            "Jump",//7
        };
        SetRegistAction();
    }

    public override void SetRegistAction()
    {
        base.SetRegistAction();
        SetAddAction(new GoblinShowState(this.eActor));
        SetAddAction(new GoblinSpecialShowState(this.eActor));
        SetAddAction(new GoblinIdleState(this.eActor));
        SetAddAction(new GoblinJumpState(this.eActor));
        SetAddAction(new GoblinAttackState(this.eActor));
        SetAddAction(new GoblinWalkState(this.eActor));

    }

    public override void SetChangeState(BiontState newstate)
    {
        // Every case breaks, so no current state blocks a change, and the goblin has no Death
        // guard.
        switch(this.curState)
        {
            case BiontState.Show:
                break;
            case BiontState.Walk:
                break;
            case BiontState.Attack:
                break;
            case BiontState.Idle:
                break;
            case BiontState.Jump:
                break;
            case BiontState.SpecialShow:
                break;
            default:
                break;
        }
        base.SetChangeState(newstate);
    }
}
