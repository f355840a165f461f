/*
 * Show state for the flying monster: it waits for the Show animation to finish, then hands the
 * monster back to Idle.
 */
using UnityEngine;

public class FlyMonsterShowState : BiontBaseAction
{
    public FlyMonsterShowState(EnemyActor eactor)
        : base(eactor, BiontState.Show)
    {

    }

    public override void SetStateBegin()
    {
        base.SetStateBegin();
    }

    //播放飞入动画结束后，切换到Idle状态，并停止移动
    public override void SetStateLast()
    {
        base.SetStateLast();
        // normalizedTime reaches 1 at the end of the first play. Clearing isMoving here stops
        // FixedUpdate from carrying the monster forward.
        if (esController.curStateInfo.normalizedTime >= 1)
        {
            esController.SetChangeState(BiontState.Idle);
            eActor.GetComponent<FlyMonsterController>().isMoving = false;
        }
    }

    public override void SetStateEnd()
    {
        base.SetStateEnd();
    }
}
