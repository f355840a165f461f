/*
 * Receives calls for the GayRobot's third attack and its component sound, and forwards them to
 * GayRobotController.instance. It also keeps a running index over the beam targets.
 */
using UnityEngine;

public class GayRobotAnimationReciver : MonoBehaviour
{
    private int attack3EffectIndex; //攻击特效目标的顺序    

    public void SetLaunchAttack3EffectStep1()
    {
        //Step-1 显示进场特效
        GayRobotController.instance.SetShowAttack3EffectStep1();
    }

    public void SetLaunchAttack3EffectStep2()
    {
        //Step-2 生成光束，依次射向各个目标
        GayRobotController.instance.SetLaunchAttack3EffectStep2(attack3EffectIndex);
        // The index wraps to 0 at the end of attack3Targets. With 3 targets the beams go 0, 1, 2,
        // 0, and because the index is never reset, the next attack continues the sequence.
        attack3EffectIndex++;
        if (attack3EffectIndex >= GayRobotController.instance.attack3Targets.Length)
        {
            attack3EffectIndex = 0;
        }
    }

    public void SetPlayerCompoentMusic()
    {
        // 组件音效
        MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsFight[(int)MusicClipFight.SoundGayRobotCompoent], MusicType.Sound, false);
    }
}
