/*
 * Death state for the GayRobot: when the death animation ends, it finishes the fight once, opening
 * a portal in Endless mode or ending a Boss level, then destroys the robot.
 */
using UnityEngine;

public class GayRobotDeathState : BiontBaseAction
{
    public GayRobotDeathState(EnemyActor eactor)
        : base(eactor, BiontState.Death)
    {

    }

    public override void SetStateBegin()
    {
        base.SetStateBegin();
    }

    public override void SetStateLast()
    {
        base.SetStateLast();
        if (esController.curStateInfo.normalizedTime >= 1)
        {
            //动画最后一帧可能多次到达，使用bool判断确保以下代码只会执行一次
            if(!eActor.GetComponent<BaseBossController>().isDeathStateOver)
            {
                eActor.GetComponent<BaseBossController>().isDeathStateOver = true;
                eActor.GetComponent<BaseBossController>().bossState = StoneBossState.None;               
                if (UImgr.instance.currentLevelType == LevelType.Endless)
                {
                    // The portal sits at the player's x, 1.5 above the road start's height, and 20
                    // units ahead of the player.
                    Vector3 pos = GameManager.instance.Player.transform.position;
                    pos.y = GroundManager.instance.m_preRoad.StartPoint.transform.position.y;
                    pos = pos + new Vector3(0, 1.5f ,20);
                    GroundManager.instance.SetBornTransportDoor_AutoBorn(pos);
                }
                else if (UImgr.instance.currentLevelType == LevelType.Boss)
                {
                    // On a Boss level the player's after-win callback is set to null.
                    GameManager.instance.Player.SetFuncOfAfterWin(null);
                }

                // currentBoss is cleared before the achievement is counted and the object is
                // destroyed.
                GameManager.instance.currentBoss = null;
                GameManager.instance.AddAchievemetnNum(AchievementType.KillBoss,1);

                eActor.GetComponent<BaseBossController>().SetDestroySelf();
            }
        }
    }

    public override void SetStateEnd()
    {
        base.SetStateEnd();
    }
}
