/*
 * The player's state bits and timers, on the Player object beside GameActor. Buttons, pickups,
 * scene items and animation events set them; the events of the state machine test them. The
 * requests (jump, attack, hurt) last until the end of the fixed frame after they are made.
 * UpdateFlags counts down the timed states (dragon speed, shield, ultra mode, transform skill) and
 * fills the mount energy until a mount can be called.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameActorFlags : MonoBehaviour
{
    #region 身份与血量
    [HideInInspector]
    public GameActor m_actor;
    [HideInInspector]
    public int m_roleID;
    [HideInInspector]
    public int m_mountID;
    [HideInInspector]
    public float m_hp;
    [HideInInspector]
    public float m_maxHp;
    [HideInInspector]
    public int updateFrame;
    #endregion

    #region 跳跃
    /// <summary>
    /// Cleared at the end of every UpdateFlags call, so a jump request is seen only until the next
    /// call.
    /// </summary>
    [HideInInspector]
    public bool m_jumpNow;
    /// <summary>
    /// GameActorPhysics resets this to 0 on landing, on resting on a pass-through platform or wall,
    /// and while a spring, rope or balloon carries the player.
    /// </summary>
    [HideInInspector]
    public int m_jumpTimes;
    public int m_maxJumpTimes = 2;
    [HideInInspector]
    public int jumpTimesOnSkillShootState;
    #endregion

    #region 攻击
    /// <summary>
    /// 攻击请求（AttackHit）
    /// </summary>
    [HideInInspector]
    public bool m_isAttackHit;
    [HideInInspector]
    public bool m_isNextAttack;
    [HideInInspector]
    public bool m_isAttackOver = true;
    [HideInInspector]
    public int m_currentAttackI;
    [HideInInspector]
    public int m_nextAttackIndex;
    /// <summary>
    /// 每个角色地面连击的最大序号
    /// </summary>
    [HideInInspector]
    public int[] m_maxAttackI = new int[4];
    [HideInInspector]
    public bool isSpecialSkillState;
    [HideInInspector]
    public bool specialShootStateOne;
    [HideInInspector]
    public bool specialShootStateTwo;
    [HideInInspector]
    public bool isBeginCalcDamageOnMoto;
    [HideInInspector]
    public bool isBeginShowEffectOnMoto;
    [HideInInspector]
    public bool isNaWaBeginNormalAttackMusic;
    [HideInInspector]
    public bool isNaWaBeginNormalAttackEffect;
    [HideInInspector]
    public bool isNaWaBeginNormalAttackDamage;
    [HideInInspector]
    public bool isNaWaBeginAppearWeapon;
    [HideInInspector]
    public bool isNaWaBeginDisappearWeapon;
    [HideInInspector]
    public bool isNaWaNormalAttackOver;
    #endregion

    #region 技能
    [HideInInspector]
    public bool isCastingSkill;
    [HideInInspector]
    public float castSkillTimer;
    [HideInInspector]
    public List<Shader> playerShader = new List<Shader>();
    [HideInInspector]
    public bool canCDInSkillState = true;
    #endregion

    #region 道具与地形
    [HideInInspector]
    public bool isDragonAcceState;
    /// <summary>
    /// 刚吃到加速（由加速状态取走）
    /// </summary>
    [HideInInspector]
    public bool m_isAccelerateHit;
    [HideInInspector]
    public float m_accelerateSpeed;
    [HideInInspector]
    public float m_accelerateTime;
    [HideInInspector]
    public bool m_isEquipShield;
    /// <summary>
    /// Seconds of shield left; UpdateFlags counts it down only while m_isEquipShield is set.
    /// </summary>
    private float m_shieldTime;
    /// <summary>
    /// 进出传送门后的无敌，持续m_ultraModeTime秒
    /// </summary>
    [HideInInspector]
    public bool m_isUltraMode;
    public float m_ultraModeTime = 5f;
    private float m_ultraTimer;
    [HideInInspector]
    public bool m_isOnSpring;
    [HideInInspector]
    public bool m_isOnBallon;
    [HideInInspector]
    public bool m_isOnCrossPlane;
    [HideInInspector]
    public bool m_isOnRope;
    [HideInInspector]
    public bool m_isOnWalkableWall;
    [HideInInspector]
    public float m_guideLineMoveSpeed;
    [HideInInspector]
    public bool isHitTransport;
    #endregion

    #region 坐骑
    [HideInInspector]
    public bool m_isEquipMount;
    [HideInInspector]
    public bool m_isMountShowOver;
    /// <summary>
    /// 召唤坐骑的请求
    /// </summary>
    [HideInInspector]
    public bool m_isMountHit;
    [HideInInspector]
    public bool m_isMountDestroy;
    [HideInInspector]
    public bool m_isTrialMount;
    /// <summary>
    /// 坐骑血量已耗尽
    /// </summary>
    [HideInInspector]
    public bool mountInvalid;
    #endregion

    #region 受伤与胜利
    /// <summary>
    /// 受伤请求（OnHurt）
    /// </summary>
    [HideInInspector]
    public bool m_isHurt;
    [HideInInspector]
    public bool isWin;
    #endregion

    /// <summary>
    /// Resets the jump, attack, mount, hurt and win flags for a new run; hp, shield, ultra mode,
    /// dragon speed and a pending mount call keep their values.
    /// </summary>
    public void Init()
    {
        m_jumpNow = false;
        m_jumpTimes = 0;
        m_isAttackHit = false;
        m_isNextAttack = false;
        m_isAttackOver = true;
        m_currentAttackI = 0;
        m_isEquipMount = false;
        m_isMountDestroy = false;
        mountInvalid = false;
        m_isHurt = false;
        isWin = false;
        // 地面连击数来自技能表（data/RoleSkill）
        for (int i = 0; i < m_maxAttackI.Length; i++)
        {
            PlayerSkill skill = PlayerSkillManager.Instance.GetPlayerSkill(i);
            if (skill != null && skill.roleI < m_maxAttackI.Length)
            {
                m_maxAttackI[skill.roleI] = skill.groundeAttack.Length - 1;
            }
        }
    }

    public void SetHPToMax()
    {
        m_hp = m_maxHp;
        if (RoleInfoPanelMgr.instance != null && m_actor != null)
        {
            // The panel gets whole numbers: an hp of 99.7 is shown as 99.
            RoleInfoPanelMgr.instance.SetShowRoleInfo(m_actor.m_testRoleID, (int)m_hp, (int)m_maxHp);
        }
    }

    public void AttackHit()
    {
        m_isAttackHit = true;
    }

    public void OnHurt()
    {
        m_isHurt = true;
    }

    /// <summary>
    /// 吃到龙形加速
    /// </summary>
    public void SetHitDragAcce(float lastTime, float speed)
    {
        isDragonAcceState = true;
        m_isAccelerateHit = true;
        m_accelerateTime = lastTime;
        m_accelerateSpeed = speed;
    }

    /// <summary>
    /// 吃到磁铁：收金币的物体以radius为半径打开lastTime秒
    /// </summary>
    public void SetHitMagnet(float lastTime, float radius)
    {
        // The collector's size is the radius in every axis, for example radius 3 gives a scale of
        // (3, 3, 3).
        m_actor.m_coinCollect.transform.localScale = Vector3.one * radius;
        m_actor.m_coinCollect.GetComponent<AutoHide>().delayHideTime = lastTime;
        // Turned off and then on, so the collector is disabled and enabled again even when a
        // magnet is already active.
        GameHelper.SetActiveSafely(m_actor.m_coinCollect, false);
        GameHelper.SetActiveSafely(m_actor.m_coinCollect, true);
    }

    /// <summary>
    /// 护盾，isShowEffect为true时显示护盾特效
    /// </summary>
    public void EquipShield(float seconds, bool isShowEffect)
    {
        // Keeps the longer of the remaining and the new time. With 4 s left, a new 3 s shield
        // leaves 4 s and a 6 s one gives 6 s; with no shield active, the new time is taken as it
        // is.
        m_shieldTime = m_isEquipShield && m_shieldTime > seconds ? m_shieldTime : seconds;
        m_isEquipShield = true;
        if (isShowEffect)
        {
            GameHelper.SetActiveSafely(m_actor.shieldEffect, true);
        }
    }

    /// <summary>
    /// 坐骑卸下之后
    /// </summary>
    public void OnMountEndHandled()
    {
        m_isEquipMount = false;
        m_isMountDestroy = false;
        m_isMountShowOver = false;
        // The trial flag survives only if it was set, a new mount call is already pending, and
        // that mount differs from the actor's originMountId; otherwise it is cleared.
        m_isTrialMount = m_isTrialMount && m_isMountHit && m_mountID != m_actor.originMountId;
        m_isAttackOver = true;
    }

    /// <summary>
    /// dt is the time since the last call. The timed states are advanced first and the one-call
    /// requests are cleared last, so a request made before this call is dropped here.
    /// </summary>
    public void UpdateFlags(float dt)
    {
        if (m_accelerateTime > 0f)
        {
            // With 0.3 s left and dt 0.5, the time reaches -0.2 and is clamped to 0, and the
            // dragon state ends. m_isAccelerateHit is not cleared here.
            m_accelerateTime -= dt;
            if (m_accelerateTime <= 0f)
            {
                m_accelerateTime = 0f;
                isDragonAcceState = false;
            }
        }

        if (m_isEquipShield)
        {
            m_shieldTime -= dt;
            if (m_shieldTime <= 0f)
            {
                m_isEquipShield = false;
                GameHelper.SetActiveSafely(m_actor.shieldEffect, false);
            }
        }

        if (m_isUltraMode)
        {
            // The timer counts up and is reset to 0 when ultra mode ends, so the next ultra mode
            // lasts the full m_ultraModeTime.
            m_ultraTimer += dt;
            if (m_ultraTimer >= m_ultraModeTime)
            {
                m_ultraTimer = 0f;
                m_isUltraMode = false;
            }
        }

        //变身技能结束，换回原来的材质
        if (isCastingSkill)
        {
            // castSkillTimer is left at its final value when the skill ends, so whatever starts
            // the skill must reset it. The shaders are restored pairwise, up to the shorter of the
            // two lists.
            castSkillTimer += dt;
            if (castSkillTimer >= m_actor.tempSkillLastTime)
            {
                isCastingSkill = false;
                for (int i = 0; i < m_actor.m_skinMeshRendererList.Count && i < playerShader.Count; i++)
                {
                    m_actor.m_skinMeshRendererList[i].material.shader = playerShader[i];
                }
            }
        }

        //坐骑能量满了就召唤坐骑
        if (!m_isEquipMount && !m_isMountHit && m_hp > 0f && m_actor.GetIsHaveMount())
        {
            // UpdateFlags never clears m_isMountHit, so after one full charge no more energy is
            // added until something else clears it.
            if (m_actor.UpdateMountEnergy(dt))
            {
                m_isMountHit = true;
                GameManager.instance.AddAchievemetnNum(AchievementType.CallMount, 1);
                m_actor.SetShowCallMountUI();
            }
        }

        m_jumpNow = false;
        m_isAttackHit = false;
        m_isHurt = false;
    }
}
