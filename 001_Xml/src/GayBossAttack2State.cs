/*
 * Second GayBoss attack: at a fixed point in the animation it fires the ground effect once, then
 * returns to Idle when the clip ends.
 */
using UnityEngine;

public class GayBossAttack2State : BiontBaseAction
{
    private float previousTime;
    private float currentTime;
    public GayBossAttack2State(EnemyActor eactor)
        : base(eactor, BiontState.Attack2)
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

        // Firing only when the time crosses 0.58 makes the launch happen once. Example: previous
        // 0.55 and current 0.6 fire; on the next frame previous is 0.6, so it does not fire again.
        if (currentTime > 0.58f && previousTime < 0.58f)
        {
            eActor.GetComponent<GayBossController>().SetLaunchAttack2Effect();
        }

        if (currentTime >= 1)
        {
            esController.SetChangeState(BiontState.Idle);
        }
        // previousTime is reset to 0 in SetStateBegin, so the launch can fire again each time the
        // state is entered.
        previousTime = currentTime;
    }

    public override void SetStateEnd()
    {
        base.SetStateEnd();
    }
}
