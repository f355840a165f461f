/*************************************
 *  人物动画类-----抽象出来，不然会乱
 * ************************************/
using UnityEngine;
using System;


public class PlayerAnimation : GameActorAnimation
{
    /// <summary>
    /// Set in Initialize; both animator properties read through it on every access, so they follow
    /// whatever animators the actor currently holds.
    /// </summary>
    private GameActor m_actor;
    public Animator m_animator
    {
        get { return m_actor.m_animator; }
    }
    /// <summary>
    /// Animator of the ridden mount; Run, Idle and OnSpring null-check it and m_mount, while the
    /// flag-driven methods assume both exist whenever m_isEquipMount is true.
    /// </summary>
    public Animator m_moutAnimator
    {
        get { return m_actor.MountAnimator; }
    }

    /// <summary>
    /// Must run before any other call here, since every animator access dereferences m_actor.
    /// </summary>
    public override void Initialize(GameActor actor)
    {
        base.Initialize(actor);
        m_actor = actor;
    }
    public override void UpdateAnimation()
    {
       
    }
    #region 人物基本动作
    public override void AccelerateAnim()
    {
        m_animator.SetInteger(PlayerAnimatorString.StateI, (int)AnimationType.Sprint);
    }
    /// <summary>
    /// When mounted, the rider and mount animators both get the Jump state and the mount's
    /// animation ID so the two layers stay in step; the mount's IsDoubleJump bool is cleared before
    /// its state is set.
    /// </summary>
    public override void Jump()
    {
        GameHelper.SetInteger(m_animator, PlayerAnimatorString.StateI, AnimationType.Jump);
        m_animator.SetBool(PlayerAnimatorString.IsOnMount, m_flags.m_isEquipMount);
        if (m_flags.m_isEquipMount)
        {
            m_animator.SetInteger(PlayerAnimatorString.MountI, m_actor.m_mount.m_mountAnimID);
            m_moutAnimator.SetBool("IsDoubleJump", false);
            GameHelper.SetInteger(m_moutAnimator, PlayerAnimatorString.StateI, AnimationType.Jump);
            m_moutAnimator.SetInteger(PlayerAnimatorString.MountI, m_actor.m_mount.m_mountAnimID);
        }
    }
    public override void DoubleJump()
    {
        GameHelper.SetInteger(m_animator, PlayerAnimatorString.StateI, AnimationType.DJump);
        m_animator.SetBool(PlayerAnimatorString.IsOnMount, m_flags.m_isEquipMount);
        if (m_flags.m_isEquipMount)
        {
            m_animator.SetInteger(PlayerAnimatorString.MountI, m_actor.m_mount.m_mountAnimID);
            GameHelper.SetInteger(m_moutAnimator, PlayerAnimatorString.StateI, AnimationType.DJump);
            m_moutAnimator.SetInteger(PlayerAnimatorString.MountI, m_actor.m_mount.m_mountAnimID);
        }
    }
    /// <summary>
    /// Unlike Jump, the mount branch depends on a non-null mount animator and mount rather than on
    /// m_isEquipMount, so the mount layer is updated whenever a mount object exists. RoleI comes
    /// from the game manager's player ID during a fight and from the player data manager's
    /// temporary ID otherwise.
    /// </summary>
    public override void Run()
    {
        m_animator.SetInteger(PlayerAnimatorString.StateI, (int)AnimationType.Run);
        m_animator.SetInteger(PlayerAnimatorString.LookI, m_lookState);
        m_animator.SetBool(PlayerAnimatorString.IsOnMount, m_flags.m_isEquipMount);
        if (UImgr.isInFighting)
        {
            m_animator.SetInteger(PlayerAnimatorString.RoleI, GameManager.instance.m_playerID);
        }
        else 
        {
            m_animator.SetInteger(PlayerAnimatorString.RoleI, PlayerDataMgr.instance.curTempPlayerId);
        }  
        
        if (m_moutAnimator != null && m_actor.m_mount != null)
        {
            m_animator.SetInteger(PlayerAnimatorString.MountI, m_actor.m_mount.m_mountAnimID);
            m_moutAnimator.SetInteger(PlayerAnimatorString.StateI, (int)AnimationType.Run);
            m_moutAnimator.SetInteger(PlayerAnimatorString.MountI, m_actor.m_mount.m_mountAnimID);
        }
    }
    /// <summary>
    /// Rope sliding always clears the mounted pose, whatever m_isEquipMount says.
    /// </summary>
    public override void OnRope()
    {
        m_animator.SetInteger(PlayerAnimatorString.StateI, (int)AnimationType.RoleSlide);
        m_animator.SetBool(PlayerAnimatorString.IsOnMount,false);
    }
    /// <summary>
    /// A mounted fall keeps both animators in Run, so only an unmounted fall sets the Fall state
    /// and raises IsFall.
    /// </summary>
    public override void Fall()
    {
        if (m_flags.m_isEquipMount)
        {
            m_animator.SetInteger(PlayerAnimatorString.MountI, m_actor.m_mount.m_mountAnimID);
            m_moutAnimator.SetInteger(PlayerAnimatorString.MountI, m_actor.m_mount.m_mountAnimID);
            GameHelper.SetInteger(m_animator, PlayerAnimatorString.StateI, AnimationType.Run);
            m_animator.SetBool(PlayerAnimatorString.IsOnMount, m_flags.m_isEquipMount);
            GameHelper.SetInteger(m_moutAnimator, PlayerAnimatorString.StateI, AnimationType.Run);
        }
        else
        {
            m_animator.SetInteger(PlayerAnimatorString.StateI, (int)AnimationType.Fall);
            m_animator.SetBool(PlayerAnimatorString.IsFall, true); 
        }

    }
    /// <summary>
    /// Pairs with the unmounted branch of Fall: IsFall stays true until this runs, then the rider
    /// returns to Run.
    /// </summary>
    public override void EndFall()
    {
            m_animator.SetBool(PlayerAnimatorString.IsFall, false);			
			m_animator.SetInteger(PlayerAnimatorString.StateI, (int)AnimationType.Run);
    }

    /// <summary>
    /// With a mount present, Random.value below 0.5 gives roughly even odds between MotoSpring and
    /// Run. Without one the rider rolls, and Random.Range(0,3) on ints excludes 3, so RollI is 0, 1
    /// or 2.
    /// </summary>
    public override void OnSpring()
    {
        if (m_moutAnimator != null && m_actor.m_mount != null)
        {
            if (UnityEngine.Random.value < 0.5f)
            {
                MotoSpring();

            }
            else
            {
                Run();
            }
        }
        else
        {
            m_animator.SetInteger(PlayerAnimatorString.StateI, (int)AnimationType.Roll);
            m_animator.SetBool(PlayerAnimatorString.IsOnMount, false);
            m_animator.SetInteger(PlayerAnimatorString.RollI,UnityEngine.Random.Range(0,3));
        }
    }
    /// <summary>
    /// Mounted, the rider keeps its Run pose while only the mount animator plays RunOnWall; on foot
    /// the rider plays RunOnWall itself.
    /// </summary>
    public override void WalkOnWall()
    {
        if (m_flags.m_isEquipMount)
        {
            m_animator.SetBool(PlayerAnimatorString.IsOnMount, m_flags.m_isEquipMount);
            m_animator.SetInteger(PlayerAnimatorString.MountI, m_actor.m_mount.m_mountAnimID);
            GameHelper.SetInteger(m_animator, PlayerAnimatorString.StateI, AnimationType.Run);
            GameHelper.SetInteger(m_moutAnimator, PlayerAnimatorString.StateI, AnimationType.RunOnWall);
        }
        else
        {
            GameHelper.SetInteger(m_animator, PlayerAnimatorString.StateI, AnimationType.RunOnWall);
        }
    }
    /// <summary>
    /// RoleI here comes from m_flags.m_roleID, not from the managers that Run uses.
    /// </summary>
    public override void AttackAnim()
    {
        m_animator.SetInteger(PlayerAnimatorString.StateI, (int)AnimationType.Attack);
        m_animator.SetBool(PlayerAnimatorString.IsOnMount, m_flags.m_isEquipMount);
        m_animator.SetInteger(PlayerAnimatorString.AttackI, m_flags.m_currentAttackI);
        m_animator.SetInteger(PlayerAnimatorString.RoleI, m_flags.m_roleID);
        
    }

    /// <summary>
    /// IsOnMount and MountI are written before the flag is checked, so m_actor.m_mount must be
    /// non-null even when the actor is not mounted.
    /// </summary>
    public override void MountReady()
    {
        m_animator.SetBool(PlayerAnimatorString.IsOnMount, m_flags.m_isEquipMount);
        m_animator.SetInteger(PlayerAnimatorString.MountI, m_actor.m_mount.m_mountAnimID);
        GameHelper.SetInteger(m_animator, PlayerAnimatorString.StateI, AnimationType.Run);
        if (m_flags.m_isEquipMount)
        {
            GameHelper.SetInteger(m_moutAnimator, PlayerAnimatorString.StateI, AnimationType.MountReady);
            m_moutAnimator.SetInteger(PlayerAnimatorString.MountI, m_actor.m_mount.m_mountAnimID);
        }
    }

    /// <summary>
    /// Called from OnSpring's mounted branch as the alternative to Run; same layout as MountReady,
    /// with the mount playing MotoSpring.
    /// </summary>
    public void MotoSpring()
    {

        m_animator.SetBool(PlayerAnimatorString.IsOnMount, m_flags.m_isEquipMount);
        m_animator.SetInteger(PlayerAnimatorString.MountI, m_actor.m_mount.m_mountAnimID);
        GameHelper.SetInteger(m_animator, PlayerAnimatorString.StateI, AnimationType.Run);
        if (m_flags.m_isEquipMount)
        {
            GameHelper.SetInteger(m_moutAnimator, PlayerAnimatorString.StateI, AnimationType.MotoSpring);
            m_moutAnimator.SetInteger(PlayerAnimatorString.MountI, m_actor.m_mount.m_mountAnimID);
        }
    }
    #endregion
    /// <summary>
    /// The mount animator changes only while mounted, switching to MountRunWhenShoot.
    /// </summary>
    public override void ShootAnim()
    {
        GameHelper.SetInteger(m_animator, PlayerAnimatorString.StateI, AnimationType.Shoot);
        m_animator.SetBool(PlayerAnimatorString.IsOnMount, m_flags.m_isEquipMount);
        if (m_flags.m_isEquipMount)
        {
            GameHelper.SetInteger(m_moutAnimator, PlayerAnimatorString.StateI, AnimationType.MountRunWhenShoot);
        }
    }

    /// <summary>
    /// Sets only the rider animator and forces IsOnMount true; the mount animator is untouched. For
    /// a car, a wolf or cow boss fight with a live boss picks SkillShoot while the special-skill
    /// flag is set and SpecialShoot otherwise; any other case plays plain Shoot. An animal mount
    /// plays Attack with the current attack index; other mount types leave the animator unchanged.
    /// </summary>
    public override void OnMountAttack()
    {
        if (m_actor.m_mount.mType == MountType.Car)
        {
            if ((BossDataMgr.instance.currentBossType == BossType.WolfBoss || BossDataMgr.instance.currentBossType == BossType.CowBoss)
                && GameManager.instance.currentBoss != null)
            {
                if (m_flags.isSpecialSkillState)
                {
                    GameHelper.SetInteger(m_animator, PlayerAnimatorString.StateI, AnimationType.SkillShoot);
                }
                else
                {
                    GameHelper.SetInteger(m_animator, PlayerAnimatorString.StateI, AnimationType.SpecialShoot);
                }  
            }
            else
            {
                GameHelper.SetInteger(m_animator, PlayerAnimatorString.StateI, AnimationType.Shoot);
            }
            m_animator.SetBool(PlayerAnimatorString.IsOnMount, true);
            m_animator.SetInteger(PlayerAnimatorString.MountI, m_actor.m_mount.m_mountAnimID);
        }
        //虎的动画设置
        else if (m_actor.m_mount.mType == MountType.Animal)
        {
            GameHelper.SetInteger(m_animator, PlayerAnimatorString.StateI, AnimationType.Attack);
            m_animator.SetBool(PlayerAnimatorString.IsOnMount, true );
            m_animator.SetInteger(PlayerAnimatorString.MountI, m_actor.m_mount.m_mountAnimID);
            m_animator.SetInteger(PlayerAnimatorString.AttackI, m_flags.m_currentAttackI);
        }
    }

    /// <summary>
    /// Dead, Hurt and TransportShow change only the rider's state, leaving IsOnMount, MountI and
    /// the mount animator as they were.
    /// </summary>
    public override void Dead()
    {
        GameHelper.SetInteger(m_animator, PlayerAnimatorString.StateI, AnimationType.Dead);
    }
    public override void Idle()
    {

        GameHelper.SetInteger(m_animator, PlayerAnimatorString.StateI, AnimationType.Idle);
        m_animator.SetBool(PlayerAnimatorString.IsOnMount, m_flags.m_isEquipMount);
        if (m_moutAnimator != null && m_actor.m_mount != null)
        {
            m_animator.SetInteger(PlayerAnimatorString.MountI, m_actor.m_mount.m_mountAnimID);
            GameHelper.SetInteger(m_moutAnimator, PlayerAnimatorString.StateI, AnimationType.Idle);
            m_moutAnimator.SetInteger(PlayerAnimatorString.StateI, (int)AnimationType.Idle);
            m_moutAnimator.SetInteger(PlayerAnimatorString.MountI, m_actor.m_mount.m_mountAnimID);
        }  
    }
    public override void Hurt()
    {
        GameHelper.SetInteger(m_animator, PlayerAnimatorString.StateI, AnimationType.Hurt);
    }
    public override void TransportShow()
    {
        GameHelper.SetInteger(m_animator, PlayerAnimatorString.StateI, AnimationType.TransportShow);
    }
}

/// <summary>
/// 动画回调函数都放在这里面
/// </summary>
public class PlayerAnimatorReciver : MonoBehaviour
{
    /// <summary>
    /// Handlers resolve the player through GameManager on each call, so they act on the current
    /// player, not on the GameObject this component sits on.
    /// </summary>
    private GameActor player { get { return GameManager.instance.Player; } }

    /// <summary>
    /// Begin and end events bracket the special shoot: begin moves from stage one to stage two, end
    /// clears stage two.
    /// </summary>
    public void AnimationBeginEve()
    {        
        player.m_flags.specialShootStateOne = false;
        player.m_flags.specialShootStateTwo = true;
    }

    public void AnimationEndEve()
    {        
        player.m_flags.specialShootStateTwo = false;
    }

    /// <summary>
    /// Raycasts from the special-shoot bullet effect toward negative Z, up to 32768 units; only a
    /// hit adds energy, deals damage or spawns the hit effect.
    /// </summary>
    public void AnimationLaunchBulletEve()
    {
        MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsFight[(int)MusicClipFight.SoundPlayerBackAttackOnMoto], MusicType.Sound, false);
        RaycastHit hit;
        if (Physics.Raycast(player.specialShootBulletEffect.transform.position, -Vector3.forward, out hit, 32768f))
        {
            if (hit.collider != null)
            {
                // Energy gains 10 per hit and is clamped to skillEnergyNum: 95 of 100 becomes 105
                // and is cut back to 100.
                player.currentSkillEnergy += 10;
                if (player.currentSkillEnergy >= player.skillEnergyNum)
                {
                    player.currentSkillEnergy = player.skillEnergyNum;
                }
                // A fully levelled weapon doubles the damage, so a base of 40 becomes 80,
                // otherwise it stays 40; the float is truncated to int when applied.
                int weaponLev = WeaponDataMgr.instance.GetWeaponIsFullLevel(GameManager.instance.Player.m_testRoleID)?2:1;
                float realDamageVelue = PlayerDataMgr.instance.GetPlayerDamage(player.m_testRoleID) * weaponLev;
                // Only colliders carrying a BaseBossController take damage, but the energy gain
                // and hit effect apply to any collider hit.
                BaseBossController boss = hit.collider.gameObject.GetComponent<BaseBossController>();
                if (boss != null)
                {
                    boss.SetReciveDamage((int)realDamageVelue);
                }
                // The hit effect is placed one unit along +X from the hit point.
                UIObjectPool.instance.GetObjectByName(player.bulletHitEffect, null, true, false, hit.point + new Vector3(1f, 0f, 0f), true);
            }
        }
    }

    /// <summary>
    /// Detaching the skill effect from its parent leaves it at the launch point in world space
    /// instead of moving with the player; the bullet spawns two units toward negative Z from that
    /// point.
    /// </summary>
    public void AnimationLaunchLightEve()
    {
        MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsFight[(int)MusicClipFight.SoundPlayerBackGunOnMoto], MusicType.Sound, false);
        GameHelper.SetActiveSafely(player.skillShootEffect, true);
        player.skillShootEffect.transform.SetParent(null);
        player.skillShootEffect.transform.position = player.skillShootLaunchPoint.position;
        UIObjectPool.instance.GetObjectByName(player.skillShootBullet, null, true, false, player.skillShootLaunchPoint.position + new Vector3(0, 0, -2f), true);
    }

    /// <summary>
    /// These setters only set player flags to true at animation event frames; nothing in this class
    /// resets them.
    /// </summary>
    public void SetBeginCalcDamageOnMoto()
    {
        GameManager.instance.Player.m_flags.isBeginCalcDamageOnMoto = true;
    }

    public void SetBeginShowEffectOnMoto()
    {
        GameManager.instance.Player.m_flags.isBeginShowEffectOnMoto = true;
    }

    /// <summary>
    /// m_isAttackOver is one of the conditions EvnMountRun.Check requires.
    /// </summary>
    public void SetMountAttackOver()
    {
        GameManager.instance.Player.m_flags.m_isAttackOver = true;
    }

    public void SetNaWaBeginNormalAttackMusic()
    {
        GameManager.instance.Player.m_flags.isNaWaBeginNormalAttackMusic = true;
    }

    public void SetNaWaBeginNormalAttackEffect()
    {
        GameManager.instance.Player.m_flags.isNaWaBeginNormalAttackEffect = true;
    }

    public void SetNaWaBeginNormalAttackDamage()
    {
        GameManager.instance.Player.m_flags.isNaWaBeginNormalAttackDamage = true;
    }

    public void SetNaWaBeginAppearWeapon()
    {
        GameManager.instance.Player.m_flags.isNaWaBeginAppearWeapon = true;
    }

    public void SetNaWaBeginDisappearWeapon()
    {
        GameManager.instance.Player.m_flags.isNaWaBeginDisappearWeapon = true;
    }

    public void SetNaWaNormalAttackOver()
    {
        GameManager.instance.Player.m_flags.isNaWaNormalAttackOver = true;
    }
}
