/*
 * Goblin jump: entering the state has GoblinController set an upward velocity, and once the jump
 * animation's normalized time reaches 1 the goblin goes back to Walk.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class GoblinJumpState : BiontBaseAction
{
    public GoblinJumpState(EnemyActor eactor) : base(eactor, BiontState.Jump)
    {
    }
    public override void SetStateBegin()
    {
        base.SetStateBegin();
        this.eActor.GetComponent<GoblinController>().SetJump();
    }

    public override void SetStateLast()
    {
        base.SetStateLast();
        if (this.esController.curStateInfo.normalizedTime >= 1)
        {
            this.esController.SetChangeState(BiontState.Walk);
        }
    }

    public override void SetStateEnd()
    {
        base.SetStateEnd();
    }
}
