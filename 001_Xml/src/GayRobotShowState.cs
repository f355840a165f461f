/*
 * Drives the boss robot's entrance: it reads the animation's normalized time each frame and fires
 * one-off events as set points are crossed. When the animation ends, it switches to Idle and has
 * GayRobotController reveal the robot, its effect and its prop.
 */
using DG.Tweening;
using UnityEngine;

public class GayRobotShowState : BiontBaseAction
{
    /// <summary>
    /// Normalized time from the previous update; comparing it with the current value makes each
    /// threshold fire only on the frame it is crossed.
    /// </summary>
    private float lastTime;
    private float curTime;
    public GayRobotShowState(EnemyActor eactor) : base(eactor, BiontState.Show)
    {
    }
    public override void SetStateBegin()
    {
        base.SetStateBegin();
        // Reset on entry so the sound at 0.2 and the scale-up at 0.89 can trigger again each time
        // the state is entered.
        lastTime = 0.0f;
    }
    public override void SetStateLast()
    {
        base.SetStateLast();
        curTime = esController.curStateInfo.normalizedTime;
        if (curTime > 0.2f && lastTime < 0.2f)
        {
            MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsFight[(int)MusicClipFight.SoundGayRobotCompoent2], MusicType.Sound, false);
        }
        if (curTime > 0.89f && lastTime < 0.89f)
        {
            eActor.transform.DOScale(2f, 0.3f);
        }
        // Checked every frame once the animation has finished, so this block can run again if the
        // state has not yet changed.
        if (esController.curStateInfo.normalizedTime >= 1)
        {
            if (FightUIPanelMgr.instance != null)
            {
                FightUIPanelMgr.instance.SetAppearEveryPart();
            }
            esController.SetChangeState(BiontState.Idle);
            GayRobotController robotController = eActor.GetComponent<GayRobotController>();
            robotController.SetActiveSelf();
            robotController.SetShowSelfEffect();
            robotController.SetShowProp();
        }
        this.lastTime = this.curTime;
    }

    public override void SetStateEnd()
    {
        base.SetStateEnd();
    }
}
