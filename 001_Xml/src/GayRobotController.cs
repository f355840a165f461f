/*
 * Runs the GayRobot, the second form of the boss. It starts hidden and parented to the player
 * until GayBossController calls SetInitInfo, which detaches it, sets hp and damage and plays Show.
 * After that it follows the player at a fixed height while in Move. It takes damage only after
 * SetActiveSelf. On death it plays effects, enters Death, and sinks once isDeathStateOver is set.
 * It also spawns the effects its attack states and animation receiver ask for.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GayRobotController : BaseBossController
{
    public static GayRobotController instance;

    public Vector3 offsetToPlayer;           //与玩家的偏移量
    private float posY;

    /// <summary>
    /// Damage is ignored until this is true; death sets it false again.
    /// </summary>
    [HideInInspector]
    public bool isActive;

    public GameObject attackEffect;
    public Vector3 attackEffectOffset;
    public GameObject attack2Effect;
    /// <summary>
    /// Each entry spawns one ice effect in SetDealyShowAttack2Effect.
    /// </summary>
    public Vector3[] attack2EffectOffset;

    public GameObject attack3EffectStep1;
    public GameObject attack3EffectStep2;
    public Transform attack3EffectPoint;
    /// <summary>
    /// Beam targets, chosen in order by GayRobotAnimationReciver.
    /// </summary>
    public Transform[] attack3Targets;

    public GameObject deathEffect;
    public GameObject selfEffect;

    void Awake()
    {
        instance = this;
    }

    public override void OnEnable()
    {
        base.OnEnable();
    }

    public override void Start()
    {
        base.Start();

        bossState = StoneBossState.None;
    }

    void FixedUpdate()
    {
        if (bossState == StoneBossState.Move)
        {
            // Following pauses while the main camera is in close-follow mode, and y stays pinned
            // to posY.
            if (player != null && !GameManager.instance.m_mainCameraFollow.m_isCloseFollow) {
                Vector3 followPos = player.transform.position + offsetToPlayer;
                followPos.y = posY;
                transform.position = followPos;
            }
        }
        else if (isDeathStateOver)
        {
            transform.Translate(-Vector3.up * 3 * Time.deltaTime);          
        }
    }

    //提供参数信息，让当前类的参数发生变化
    public void SetInitInfo(Vector3 offset, float posy)
    {
        m_hp = BossDataMgr.instance.GetBossMaxHp();
        m_damage = BossDataMgr.instance.GetBossDamage();

        // The robot was parented to the player during the transformation, so it is detached before
        // it starts following.
        transform.SetParent(null);

        bossState = StoneBossState.Move;
        offsetToPlayer = offset;
        posY = posy;

        // Show is entered only after bossState is Move and posY is set.
        esController.SetChangeState(BiontState.Show);

        //Boss的进场声音
        MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsFight[(int)MusicClipFight.SoundGayRobotBeginCompo], MusicType.Sound, false);
    }

    public void SetActiveSelf()
    {
        isActive = true;
    }

    public override void SetReciveDamage(int damage)
    {
        if (!isActive)
        {
            return;
        }
        // Hits after death are ignored, so the death sequence runs once.
        if (m_hp <= 0)
        {
            return;
        }
        base.SetReciveDamage(damage);
        if (m_hp <= 0)
        {

            // The extra dialog is shown only on a Boss level when all three checks agree.
            if (UImgr.instance.currentLevelType == LevelType.Boss && LItemManager.Instance.GetItem(4).Count - 1 == UImgr.instance.curLevelId && UImgr.instance.curLevelId == 24)
            {
                GameObject go = UIObjectPool.instance.GetObjectByName(GameManager.instance.killBossDialogTheLastCharacter, null, false);
                RoadGuideTrigger roadGuideTrigger = go.GetComponent<RoadGuideTrigger>();

                GuideMgr.Instance.ShowGuideWithTalks(roadGuideTrigger._talks, roadGuideTrigger._panelName, roadGuideTrigger._btnName, true,true);
            }

            MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsFight[(int)MusicClipFight.SoundGayRobotDeath], MusicType.Sound, false);

            // isActive is cleared before Death so no further damage gets through while the death
            // plays.
            isActive = false;
            esController.SetChangeState(BiontState.Death);
            // The death effect is parented to the robot.
            UIObjectPool.instance.GetObjectByName(deathEffect, transform, true, true, new Vector3(1.3f, 3.0f, 0.0f));
        }
    }

    public override void SetDestroySelf()
    {
        base.SetDestroySelf();
        // Destroyed 3 seconds later; unlike GayBossController, the robot is not turned off first,
        // so it can be seen sinking meanwhile.
        GameManager.instance.SetDelayDestroyObj(gameObject, 3);

    }

    public void SetShowAttack3EffectStep1()
    {
        MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsFight[(int)MusicClipFight.SoundGayRobotDiskAttack], MusicType.Sound, false);
        GameHelper.SetActiveSafely(attack3EffectStep1, true);
    }

    public void SetDisappearAttackeEffectStep1()
    {
        GameHelper.SetActiveSafely(attack3EffectStep1, false);
    }

    public void SetLaunchAttack3EffectStep2(int index)
    {
        // The beam spawns under attack3EffectPoint and turns to face the chosen target; the index
        // must lie inside attack3Targets, which the receiver ensures by wrapping.
        GameObject go = UIObjectPool.instance.GetObjectByName(attack3EffectStep2, attack3EffectPoint, true, true);
        go.transform.LookAt(attack3Targets[index]);
    }

    public void SetShowAttack2Effect()
    {
        StartCoroutine(SetDealyShowAttack2Effect());
    }

    IEnumerator SetDealyShowAttack2Effect()
    {
        // One ice effect per offset, 0.1 seconds apart, each placed at the player's position at
        // that moment and at road height. With 3 offsets they appear at 0, 0.1 and 0.2 seconds.
        for (int i = 0; i < attack2EffectOffset.Length; i++)
        {
            MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsFight[(int)MusicClipFight.SoundGayRobotIceAttack], MusicType.Sound, false);
            UIObjectPool.instance.GetObjectByName(attack2Effect, null, true, false, new Vector3(player.transform.position.x, GroundManager.instance.m_preRoad.StartPoint.position.y, player.transform.position.z) + attack2EffectOffset[i]);

            yield return new WaitForSeconds(0.1f);
        }
    }

    public void SetShowAttackEffect()
    {
        MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsFight[(int)MusicClipFight.SoundGayRobotIceAttack], MusicType.Sound, false);
        GameObject go = UIObjectPool.instance.GetObjectByName(attackEffect, null, true, false, new Vector3(player.transform.position.x, GroundManager.instance.m_preRoad.StartPoint.position.y, player.transform.position.z) + attackEffectOffset);
        // Every child of the pooled effect is switched on, whatever state it had.
        for (int i = 0; i < go.transform.childCount; i++)
        {
            GameHelper.SetActiveSafely(go.transform.GetChild(i).gameObject, true);
        }
    }

    public void SetShowSelfEffect()
    {
        GameHelper.SetActiveSafely(selfEffect, true);
    }

    public void SetShowProp()
    {
        StartCoroutine(setDelayShowProp());
    }

    IEnumerator setDelayShowProp()
    {
        yield return new WaitForSeconds(2f);
        // Two seconds later the transform flag set by GayBossController is cleared, so flying
        // monsters stop hiding themselves.
        GameManager.instance.isInGayBossTransformstate = false;
    }
}
