/*
 * The player's actions, one per ActionType, registered by PlayerStateMachine.InitActions. Each
 * action plays its animation through GameActorAnimation when it begins and drives the physics
 * and the flags while it lasts: jumps push the player up, attacks run the timing of the skill
 * table (data/RoleSkill) and show its effects, the mount actions equip and remove the mount.
 */
using UnityEngine;

#region 人物基本动作
public class ActTransportShow : BaseAction
{
    public ActTransportShow(GameActor actor) : base(actor, ActionType.TransportShow) { }

    public override void SetStateBegin()
    {
        // The flag is cleared before the animation plays, so EvnTransport, which reads it, stays
        // false while this state runs.
        m_flags.isHitTransport = false;
        m_animation.TransportShow();
    }
}

public class ActRun : BaseAction
{
    public ActRun(GameActor actor) : base(actor, ActionType.Run) { }

    /// <summary>
    /// This protected constructor lets ActOnMountRun reuse the run behaviour under its own
    /// ActionType.
    /// </summary>
    protected ActRun(GameActor actor, ActionType type) : base(actor, type) { }

    public override void SetStateBegin()
    {
        m_animation.Run();
    }
}

public class ActIdle : BaseAction
{
    public ActIdle(GameActor actor) : base(actor, ActionType.Idle) { }

    public override void SetStateBegin()
    {
        m_animation.Idle();
    }
}

public class ActJump : BaseAction
{
    public ActJump(GameActor actor) : base(actor, ActionType.Jump) { }

    protected ActJump(GameActor actor, ActionType type) : base(actor, type) { }

    public override void SetStateBegin()
    {
        // Clearing the request and setting the count to 1 makes EvnJump (count 0) false and opens
        // EvnDJump (count above 0).
        m_flags.m_jumpNow = false;
        m_flags.m_jumpTimes = 1;
        m_physics.Jump();
        m_animation.Jump();
        SetPlayMusic(MusicClipFight.SoundJump);
    }
}

public class ActDJump : BaseAction
{
    private string m_effectFile;

    /// <summary>
    /// The player's double jump uses GameActor.m_dJumpEffectFile; ActOnMountDJump passes its own
    /// path through the protected constructor.
    /// </summary>
    public ActDJump(GameActor actor) : this(actor, ActionType.DJump, GameActor.m_dJumpEffectFile) { }

    protected ActDJump(GameActor actor, ActionType type, string effectfile) : base(actor, type)
    {
        m_effectFile = effectfile;
    }

    public override void SetStateBegin()
    {
        m_flags.m_jumpNow = false;
        // Each air jump adds one. With m_maxJumpTimes 2, the count goes from 1 to 2, which closes
        // EvnDJump.
        m_flags.m_jumpTimes++;
        m_physics.Jump();
        m_animation.DoubleJump();
        GameManager.instance.AddAchievemetnNum(AchievementType.DoubleJumpNum, 1);
        SetPlayMusic(MusicClipFight.SoundDJump);
        // The effect is placed at the actor's current position, not parented to it, and
        // EffectRecy, if present, recycles it after 0.5 s.
        SetShowEffect(m_effectFile, 0.5f);
    }
}

public class ActFall : BaseAction
{
    public ActFall(GameActor actor) : base(actor, ActionType.Fall) { }

    protected ActFall(GameActor actor, ActionType type) : base(actor, type) { }

    public override void SetStateBegin()
    {
        m_animation.Fall();
    }

    public override void SetStateEnd()
    {
        // EndFall runs on any exit from the fall state, whichever state comes next.
        m_animation.EndFall();
    }
}

public class ActHurt : BaseAction
{
    public ActHurt(GameActor actor) : base(actor, ActionType.Hurt) { }

    public override void SetStateBegin()
    {
        // Clearing first lets a later hit raise EvnHurt again.
        m_flags.m_isHurt = false;
        m_animation.Hurt();
    }
}

public class ActDead : BaseAction
{
    public ActDead(GameActor actor) : base(actor, ActionType.Dead) { }

    public override void SetStateBegin()
    {
        // A stopped actor keeps speed 0, and ActAccelerate.SetStateEnd only restores speed when it
        // is above zero.
        m_physics.m_moveSpeed = 0f;
        m_animation.Dead();
    }
}

public class ActRelive : BaseAction
{
    /// <summary>
    /// This state adds no hooks, so all three base hooks do nothing here.
    /// </summary>
    public ActRelive(GameActor actor) : base(actor, ActionType.Relive) { }
}
#endregion

#region 加速（龙形冲刺）
public class ActAccelerate : BaseAction
{
    public ActAccelerate(GameActor actor) : base(actor, ActionType.Accelerate) { }

    protected ActAccelerate(GameActor actor, ActionType type) : base(actor, type) { }

    public override void SetStateBegin()
    {
        // Clearing the request stops EvnAccelerateHit from firing again. The speed comes from the
        // flags, and the dragon object is shown only when isDragonAcceState is true.
        m_flags.m_isAccelerateHit = false;
        m_physics.m_moveSpeed = m_flags.m_accelerateSpeed;
        GameManager.instance.AddAchievemetnNum(AchievementType.Acceleration, 1);
        GameHelper.SetActiveSafely(m_actor.accelerateDragon, m_flags.isDragonAcceState);
        SetPlayMusic(MusicClipFight.SoundAccelerate);
        // The fight panel may be absent, so it is null-checked before it is used.
        if (FightUIPanelMgr.instance != null)
        {
            FightUIPanelMgr.instance.SetBeginOverWall();
        }
        m_animation.AccelerateAnim();
    }

    public override void SetStateEnd()
    {
        GameHelper.SetActiveSafely(m_actor.accelerateDragon, false);
        //停下的角色（胜利、传送）保持停止
        if (m_physics.m_moveSpeed > 0f)
        {
            m_physics.ResetNormalSpeed();
        }
        //胜利后战斗界面已关闭
        if (FightUIPanelMgr.instance != null && FightUIPanelMgr.instance.gameObject.activeSelf)
        {
            FightUIPanelMgr.instance.SetEndOverWall();
        }
    }
}
#endregion

#region 弹簧、墙、气球、过平台、绳子
public class ActOnSpring : BaseAction
{
    public ActOnSpring(GameActor actor) : base(actor, ActionType.OnSpring) { }

    protected ActOnSpring(GameActor actor, ActionType type) : base(actor, type) { }

    public override void SetStateBegin()
    {
        m_animation.OnSpring();
        // The trail is switched on here and off in SetStateEnd, so it shows only while the spring
        // state lasts.
        GameHelper.SetActiveSafely(m_actor.m_springTrail, true);
    }

    public override void SetStateEnd()
    {
        GameHelper.SetActiveSafely(m_actor.m_springTrail, false);
    }
}

public class ActOnWalkableWall : BaseAction
{
    public ActOnWalkableWall(GameActor actor) : base(actor, ActionType.OnWalkableWall) { }

    protected ActOnWalkableWall(GameActor actor, ActionType type) : base(actor, type) { }

    public override void SetStateBegin()
    {
        m_animation.WalkOnWall();
        // The vertical shadow and the wall trail are shown on entry and hidden on exit in matching
        // pairs.
        m_actor.ShowVerticleShadow();
        GameHelper.SetActiveSafely(m_actor.m_wallTrail, true);
    }

    public override void SetStateEnd()
    {
        m_actor.HideVerticleShadow();
        GameHelper.SetActiveSafely(m_actor.m_wallTrail, false);
    }
}

public class ActOnBallon : BaseAction
{
    /// <summary>
    /// This state adds no hooks and only carries its ActionType.
    /// </summary>
    public ActOnBallon(GameActor actor) : base(actor, ActionType.OnBalloon) { }
}

/// <summary>
/// 弹跳弹簧：把角色弹起
/// </summary>
public class ActOnBounceSpring : BaseAction
{
    public ActOnBounceSpring(GameActor actor) : base(actor, ActionType.OnBounceSpring) { }

    protected ActOnBounceSpring(GameActor actor, ActionType type) : base(actor, type) { }

    public override void SetStateBegin()
    {
        // Entering this state reuses the normal jump impulse; it does not touch m_jumpNow or
        // m_jumpTimes.
        m_physics.Jump();
        m_animation.Jump();
        SetPlayMusic(MusicClipFight.SoundBounceSpring);
    }
}

public class ActOnCrossPlane : BaseAction
{
    public ActOnCrossPlane(GameActor actor) : base(actor, ActionType.OnCrossPlane) { }
}

public class ActOnRope : BaseAction
{
    public ActOnRope(GameActor actor) : base(actor, ActionType.OnRope) { }

    protected ActOnRope(GameActor actor, ActionType type) : base(actor, type) { }

    public override void SetStateBegin()
    {
        m_animation.OnRope();
    }

    public override void SetStateEnd()
    {
        //跳离绳子时脱开
        if (m_flags.m_isOnRope)
        {
            // Setting the parent to null moves the actor to the scene root. Clearing the flag ends
            // EvnOnRope; if the flag is already clear, the parent is left as it is.
            m_actor.transform.SetParent(null);
            m_flags.m_isOnRope = false;
        }
    }
}
#endregion

#region 攻击
/// <summary>
/// 按技能表的时间播放一次攻击：effectStartTime时显示特效（变身技能中用skillEffectFile），
/// 最后一个命中点或特效结束时攻击结束
/// </summary>
public class ActAttackBase : BaseAction
{
    /// <summary>
    /// m_skill is the skill being played, or null when the index is outside the table.
    /// </summary>
    private SkillInfo m_skill;
    /// <summary>
    /// m_attackTimer holds the seconds since the current attack began. m_attackTime is the time at
    /// which the attack ends.
    /// </summary>
    private float m_attackTimer;
    private float m_attackTime;
    /// <summary>
    /// m_effectIndex is the next effect entry still waiting to be shown.
    /// </summary>
    private int m_effectIndex;

    public ActAttackBase(GameActor actor, ActionType type) : base(actor, type) { }

    protected void SetBeginAttack(SkillInfo[] skills, int index)
    {
        // A null table or an index past its end gives a null skill. The loop below then does not
        // run, m_attackTime stays 0, and the first update ends the attack.
        m_skill = skills != null && index < skills.Length ? skills[index] : null;
        m_attackTimer = 0f;
        m_effectIndex = 0;
        m_attackTime = 0f;
        m_flags.m_isAttackOver = false;
        for (int i = 0; m_skill != null && m_skill.hitPoint != null && i < m_skill.hitPoint.Length; i++)
        {
            // The end time is the largest hit point or effect end. With hitPoint {0.2, 0.5},
            // effectStartTime {0.1, 0.3} and effectTime {0.3, 0.1}, this gives max(0.2, 0.4) and
            // then max(0.5, 0.4), so 0.5. effectStartTime and effectTime are indexed by hitPoint's
            // length.
            m_attackTime = Mathf.Max(m_attackTime, Mathf.Max(m_skill.hitPoint[i], m_skill.effectStartTime[i] + m_skill.effectTime[i]));
        }
    }

    protected void SetUpdateAttack()
    {
        m_attackTimer += Time.deltaTime;
        // A while loop spawns every effect whose start time has passed, so a long frame that
        // crosses two start times shows both.
        while (m_skill != null && m_skill.effectStartTime != null && m_effectIndex < m_skill.effectStartTime.Length
            && m_attackTimer >= m_skill.effectStartTime[m_effectIndex])
        {
            // The index advances before the file is checked, so an entry with a missing or empty
            // file is skipped and not retried.
            int i = m_effectIndex++;
            // While a transformation skill is cast, skillEffectFile replaces effectFile at the
            // same index.
            string[] files = m_flags.isCastingSkill ? m_skill.skillEffectFile : m_skill.effectFile;
            if (files != null && i < files.Length && !string.IsNullOrEmpty(files[i]))
            {
                GameObject effect = PoolManager.Instance.GetItemByAssetPath(files[i]);
                // The effect is parented at the actor's origin, so it follows the actor for its
                // lifetime.
                effect.transform.SetParent(m_actor.transform);
                effect.transform.localPosition = Vector3.zero;
                EffectRecy recy = effect.GetComponent<EffectRecy>();
                if (recy != null)
                {
                    recy.SetTime(m_skill.effectTime[i]);
                }
            }
        }
        if (m_attackTimer >= m_attackTime)
        {
            m_flags.m_isAttackOver = true;
        }
    }

    public override void SetStateEnd()
    {
        // Forcing the attack over on exit keeps EvnOnFloor and EvnOnAir usable, since both require
        // m_isAttackOver. Dropping the pending request stops a combo from carrying into the next
        // attack state.
        m_flags.m_isAttackOver = true;
        m_flags.m_isNextAttack = false;
    }
}

public class ActAttack : ActAttackBase
{
    public ActAttack(GameActor actor) : base(actor, ActionType.Attack) { }

    public override void SetStateBegin()
    {
        m_flags.m_isAttackHit = false;
        m_flags.m_isNextAttack = false;
        // Every attack state starts its combo at skill index 0.
        m_flags.m_currentAttackI = 0;
        SetBeginOneAttack();
    }

    private void SetBeginOneAttack()
    {
        // The ground attack table is used, at the current combo index.
        SetBeginAttack(m_actor.m_attackInfo.groundeAttack, m_flags.m_currentAttackI);
        //有Boss时向身后的Boss射击
        if (GameManager.instance.currentBoss != null)
        {
            m_animation.ShootAnim();
        }
        else
        {
            m_animation.AttackAnim();
        }
        // The sound cycles through three consecutive clips: index 0 gives SoundPlayerAttack1, 1
        // and 2 give the next two, and 3 wraps back to the first.
        SetPlayMusic((MusicClipFight)((int)MusicClipFight.SoundPlayerAttack1 + m_flags.m_currentAttackI % 3));
    }

    public override void SetStateLast()
    {
        // The timer runs before the animation event flags are read, so an early finish from the
        // animation can still chain in this same frame.
        SetUpdateAttack();
        //娜瓦的攻击动画事件
        if (m_flags.isNaWaBeginAppearWeapon)
        {
            m_flags.isNaWaBeginAppearWeapon = false;
            SetShowCurWeapon();
        }
        if (m_flags.isNaWaBeginDisappearWeapon)
        {
            m_flags.isNaWaBeginDisappearWeapon = false;
            if (m_actor.equipmentController != null)
            {
                m_actor.equipmentController.SetDisappearCurWeapon(m_actor.m_testWeaponID);
            }
        }
        if (m_flags.isNaWaNormalAttackOver)
        {
            m_flags.isNaWaNormalAttackOver = false;
            // This animation event ends the attack before the skill timing would.
            m_flags.m_isAttackOver = true;
        }
        //连击
        if (m_flags.m_isAttackOver && m_flags.m_isNextAttack)
        {
            // A combo step needs both the finished attack and a pending request. It takes
            // m_nextAttackIndex and restarts the timing, which sets m_isAttackOver back to false.
            m_flags.m_isNextAttack = false;
            m_flags.m_currentAttackI = m_flags.m_nextAttackIndex;
            SetBeginOneAttack();
        }
    }
}
#endregion

#region 坐骑
public class ActOnMountReady : BaseAction
{
    /// <summary>
    /// 坐骑出场表现的时长
    /// </summary>
    public const float m_showTime = 1f;
    /// <summary>
    /// m_timer holds the seconds since the mount show began.
    /// </summary>
    private float m_timer;

    public ActOnMountReady(GameActor actor) : base(actor, ActionType.MotoReady) { }

    public override void SetStateBegin()
    {
        // The pickup request and the invalid and show-over flags are reset so that a new mount
        // starts clean.
        m_flags.m_isMountHit = false;
        m_flags.mountInvalid = false;
        m_flags.m_isMountShowOver = false;
        m_actor.EquipMount();
        m_flags.m_isEquipMount = true;
        // This pushes the mount's HP to its m_hpCallBack, the HUD bar, right after the mount is
        // equipped.
        m_actor.m_mount.OnHpChange();
        m_actor.ClearMountEnery();
        m_actor.SetShowMountAppearEffect();
        SetShowCurWeapon();
        GameManager.instance.m_mainCameraFollow.SetChangeOffsetAboutMount();
        if (FightUIPanelMgr.instance != null)
        {
            FightUIPanelMgr.instance.SetCloseMountEnergyPanel();
        }
        // Only mount IDs from 0 to DefaultMoto have a show clip. ID 0 plays SoundMount0Show, and
        // IDs outside that range play nothing.
        if (m_flags.m_mountID >= 0 && m_flags.m_mountID <= (int)MountIndex.DefaultMoto)
        {
            SetPlayMusic((MusicClipFight)((int)MusicClipFight.SoundMount0Show + m_flags.m_mountID));
        }
        m_animation.MountReady();
        m_timer = 0f;
    }

    public override void SetStateLast()
    {
        m_timer += Time.deltaTime;
        // The show is marked over after m_showTime (1 s). SetStateEnd also marks it, so leaving
        // early does not leave the flag false.
        if (m_timer >= m_showTime)
        {
            m_flags.m_isMountShowOver = true;
        }
    }

    public override void SetStateEnd()
    {
        m_flags.m_isMountShowOver = true;
    }
}

public class ActOnMountEnd : BaseAction
{
    public ActOnMountEnd(GameActor actor) : base(actor, ActionType.MountEnd) { }

    public override void SetStateBegin()
    {
        // With a mount, UnEquipMount returns the model to the actor and destroys the mount object;
        // without one, only the flags are settled.
        if (m_actor.m_mount != null)
        {
            m_actor.UnEquipMount();
        }
        else
        {
            m_flags.OnMountEndHandled();
        }
        m_physics.ResetSpeedLoseMount();
        // The weapon ID is reloaded from WeaponDataMgr before it is shown again.
        m_actor.m_testWeaponID = WeaponDataMgr.instance.GetCurWeaponId();
        SetShowCurWeapon();
        GameManager.instance.m_mainCameraFollow.SetChangeOffsetAboutMount();
    }
}

public class ActOnMountRun : ActRun
{
    public ActOnMountRun(GameActor actor) : base(actor, ActionType.MountRun) { }
}

public class ActOnMountJump : ActJump
{
    public ActOnMountJump(GameActor actor) : base(actor, ActionType.MountJump) { }
}

public class ActOnMountDJump : ActDJump
{
    /// <summary>
    /// The mounted double jump passes its own effect path instead of the player's.
    /// </summary>
    public ActOnMountDJump(GameActor actor) : base(actor, ActionType.MountDJump, "Effect/ErDuanTiaoMount") { }
}

public class ActOnMountFall : ActFall
{
    public ActOnMountFall(GameActor actor) : base(actor, ActionType.MountFall) { }
}

public class ActOnMountWalkWall : ActOnWalkableWall
{
    public ActOnMountWalkWall(GameActor actor) : base(actor, ActionType.MountWalkWall) { }
}

public class ActOnMountAcc : ActAccelerate
{
    public ActOnMountAcc(GameActor actor) : base(actor, ActionType.MountAcc) { }
}

public class ActOnMountOnSpring : ActOnSpring
{
    public ActOnMountOnSpring(GameActor actor) : base(actor, ActionType.MountOnSpring) { }
}

public class ActOnMountOnBalloon : BaseAction
{
    public ActOnMountOnBalloon(GameActor actor) : base(actor, ActionType.MountOnBalloon) { }
}

public class ActOnMountOnBounceSpring : ActOnBounceSpring
{
    public ActOnMountOnBounceSpring(GameActor actor) : base(actor, ActionType.MountOnBounceSpring) { }
}

public class ActOnMountOnCrossPlane : BaseAction
{
    public ActOnMountOnCrossPlane(GameActor actor) : base(actor, ActionType.MountOnCrossPlane) { }
}

public class ActOnMountOnRope : ActOnRope
{
    public ActOnMountOnRope(GameActor actor) : base(actor, ActionType.MountOnRope) { }
}

/// <summary>
/// 坐骑攻击：射击类坐骑射击，动物类坐骑扑咬
/// </summary>
public class ActOnMountAttack : ActAttackBase
{
    public ActOnMountAttack(GameActor actor) : base(actor, ActionType.MountAttack) { }

    public override void SetStateBegin()
    {
        m_flags.m_isAttackHit = false;
        m_flags.m_isNextAttack = false;
        m_flags.m_currentAttackI = 0;
        SetBeginOneAttack();
    }

    private void SetBeginOneAttack()
    {
        // Animal mounts use their own skill table. Other mounts use the moto table and also play
        // the shoot animation. m_mount must be set here.
        if (m_actor.m_mount.mType == MountType.Animal)
        {
            SetBeginAttack(m_actor.m_attackInfo.onAnimalAttackSkill, m_flags.m_currentAttackI);
        }
        else
        {
            SetBeginAttack(m_actor.m_attackInfo.onMotoNormalAttackSkill, m_flags.m_currentAttackI);
            m_animation.ShootAnim();
        }
        m_animation.OnMountAttack();
        SetPlayMusic(MusicClipFight.SoundPlayerAttackOnMoto);
    }

    public override void SetStateLast()
    {
        //动画事件SetMountAttackOver也会结束攻击
        SetUpdateAttack();
        // Unlike ActAttack, this does not change m_currentAttackI, so a chained mount attack
        // replays the same skill index.
        if (m_flags.m_isAttackOver && m_flags.m_isNextAttack)
        {
            m_flags.m_isNextAttack = false;
            SetBeginOneAttack();
        }
    }
}
#endregion
