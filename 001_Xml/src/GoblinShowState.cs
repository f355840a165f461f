/*
 * Goblin entrance state: it leaves the show animation alone until its normalized time reaches 1,
 * then switches the goblin to Walk.
 */
using DG.Tweening;
using UnityEngine;

public class GoblinShowState : BiontBaseAction
{
    public GoblinShowState(EnemyActor eactor) : base(eactor, BiontState.Show)
    {
    }
    public override void SetStateBegin()
    {
        base.SetStateBegin();
    }

    public override void SetStateLast()
    {
        base.SetStateLast();
        if(this.esController.curStateInfo.normalizedTime >= 1)
        {
            this.esController.SetChangeState(BiontState.Walk);
        }
    }

    public override void SetStateEnd()
    {
        base.SetStateEnd();
    }
}
