/*
 * First GayRobot attack: it fires the ice effect once as the animation crosses 0.34, then returns
 * to Idle when the clip ends.
 */
using DG.Tweening;
using UnityEngine;

public class GayRobotAttackState : BiontBaseAction
{
    private float previousTime;
    private float currentTime;

    public GayRobotAttackState(EnemyActor eactor)
        : base(eactor, BiontState.Attack)
    {

    }

    public override void SetStateBegin()
    {
        base.SetStateBegin();
        previousTime = 0;
    }

    public override void SetStateLast()
    {
        base.SetStateLast();

        currentTime = esController.curStateInfo.normalizedTime;

        // The crossing check together with the reset in SetStateBegin makes the effect fire once
        // per entry.
        if (currentTime > 0.34f && previousTime < 0.34f)
        {
            eActor.GetComponent<GayRobotController>().SetShowAttackEffect();
        }        

        if (currentTime >= 1)
        {
            esController.SetChangeState(BiontState.Idle);
        }

        previousTime = currentTime;

    }

    public override void SetStateEnd()
    {
        base.SetStateEnd();
    }
}
