/*
 * Entry state for the GayBoss: partway through the Show animation it starts speed lines and a fast
 * camera move; at the end it clears them, runs the last camera step and goes to Idle.
 */
using UnityEngine;

public class GayBossShowState : BiontBaseAction
{
    private float lastTime;
    public GayBossShowState(EnemyActor eactor)
        : base(eactor, BiontState.Show)
    {

    }

    public override void SetStateBegin()
    {
        base.SetStateBegin();
        lastTime = 0;
    }

    public override void SetStateLast()
    {
        base.SetStateLast();
        // Fires once, when the time crosses 0.7, and moves the boss camera toward
        // gayBossTheLastTran over 0.2 seconds.
        if (esController.curStateInfo.normalizedTime > 0.7f && lastTime < 0.7f)
        {
            FightUIPanelMgr.instance.SetShowSpeedLine();

            BossCameraController.instance.SetGayBossCamSecondStep(GameManager.instance.gayBossTheLastTran.position, 0.2f);
        }

        // The end-of-clip work runs before lastTime is updated, so it uses this frame's time.
        if (esController.curStateInfo.normalizedTime >= 1)
        {
            esController.SetChangeState(BiontState.Idle);
            FightUIPanelMgr.instance.SetDisappearSpeedLine();
            BossCameraController.instance.SetGayBossCamTheLastStep();
        }

        lastTime = esController.curStateInfo.normalizedTime;
    }

    public override void SetStateEnd()
    {
        base.SetStateEnd();
    }
}
