/*
 * First GayBoss attack: it turns the boss's attack effect on when the animation crosses 0.21 and
 * off at 0.73, then returns to Idle.
 */
using UnityEngine;

public class GayBossAttackState : BiontBaseAction
{
    private float previousTime;
    private float currentTime;

    public GayBossAttackState(EnemyActor eactor)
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

        // Crossing checks like this fire each effect once per entry, because previousTime starts
        // at 0 on every begin.
        if (currentTime > 0.21f && previousTime < 0.21f)
        {
            eActor.GetComponent<GayBossController>().SetShowAttackEffect();
        }

        // The hide call comes at 0.73, before the clip ends at 1.
        if (currentTime > 0.73f && previousTime < 0.73f)
        {
            eActor.GetComponent<GayBossController>().SetDisappearAttackEffect();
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
        // The effect is also hidden on exit, so it cannot stay on if the state is left before
        // 0.73.
        eActor.GetComponent<GayBossController>().SetDisappearAttackEffect();
    }
}
