/*
 * Goblin attack: once per pass of the animation, as its normalized time crosses throwBulletTime,
 * it asks GoblinController to throw, and when the animation finishes it returns to Walk.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class GoblinAttackState : BiontBaseAction
{
    float currentTime;
    float lastTime;

    /// <summary>
    /// Normalized animation time (0.5 is halfway) at which the throw fires; checking it against
    /// lastTime makes it fire only on the crossing frame.
    /// </summary>
    float throwBulletTime = 0.5f;

    public GoblinAttackState(EnemyActor eactor) : base(eactor, BiontState.Attack)
    {
    }
    public override void SetStateBegin()
    {
        base.SetStateBegin();
        this.lastTime = 0.0f;
    }

    public override void SetStateLast()
    {
        base.SetStateLast();
        this.currentTime = this.esController.curStateInfo.normalizedTime;
        if (this.currentTime > throwBulletTime && this.lastTime < throwBulletTime)
        {
            eActor.GetComponent<GoblinController>().SetThrowBullet();
        }
        if (this.currentTime >= 1)
        {
            this.esController.SetChangeState(BiontState.Walk);
        }
        this.lastTime = this.currentTime;
    }

    public override void SetStateEnd()
    {
        base.SetStateEnd();
    }


}
