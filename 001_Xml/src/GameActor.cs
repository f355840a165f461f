/*
 * Runs one playable actor in a Unity scene. Initialize must run first: it links the sibling flags,
 * physics, state machine, animation and rigidbody components and loads hit points from the data
 * managers. After that, each FixedUpdate raycasts down for ground, tilts the actor on directional
 * slope pieces, ticks the state machine and animation, and then updates the flags. Mount energy
 * builds up through UpdateMountEnergy and is reported through a callback. OnHurt sends damage
 * either to the equipped mount or to the actor's own hit points, and the mount, pet and wing
 * visuals are rebuilt from ids set by SetChangeThingId.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameActor : MonoBehaviour, IGameActor
{
    public const string m_dJumpEffectFile = "Effect/ErDuanTiao";

    public GameObject m_mountShowEffect;
    public GameObject m_reliveEffect;
    public GameObject m_coinCollect;
    public GameObject m_springTrail;
    public GameObject m_wallTrail;

    #region 属性和技能信息
    public PlayerSkill m_attackInfo;
    [HideInInspector]
    public GameActorStateMachine m_stateMachine;
    [HideInInspector]
    public GameActorFlags        m_flags;
    [HideInInspector]
    public GameActorPhysics      m_physics;
    [HideInInspector]
    public GameActorAnimation    m_animation;
    [HideInInspector]
    public Rigidbody             m_rigid;

    public Transform m_playerModelTran;

    public Transform m_walkableWallPoint;

    [HideInInspector]
    public float m_health;

    [HideInInspector]
    public Animator m_animator;

    [HideInInspector]
    public Animator m_mountAnimator;

    public Animator MountAnimator { get { return m_mountAnimator; } }

    public BaseMount m_mount;

    public PetController currentPet;

    [HideInInspector]
    public float m_currentMountEnergyPoint;
    /// <summary>
    /// Default maximum, replaced in Initialize (in a fight with a mount id) and in
    /// SetChangeThingId. It only feeds the maximum passed to the energy callback, while
    /// UpdateMountEnergy caps against allMountProperties instead.
    /// </summary>
    public float m_maxMountEnergyPoint = 10f;

    public Callback_Void_FF m_mounteneryChangeCallback;

    public List<SkinnedMeshRenderer> m_skinMeshRendererList = new List<SkinnedMeshRenderer>();

    /// <summary>
    /// Pitch chosen by SetMountRotate and written to the transform every fixed step by
    /// UpdateMountRotate; only x is used.
    /// </summary>
    private Vector3 m_mountEulerAngle;

    // 测试角色ID
    public int m_testRoleID;

    // 测试武器ID
    public int m_testWeaponID = -1;

    //测试宠物ID
    public int m_testPetID = -1;

    //测试坐骑ID
    public int m_testMountID = -1;

    public int originMountId;

    //装备翅膀ID
    public int m_testWingId = -1;

    public EquipmentController equipmentController;

    public GameObject accelerateDragon;

    /// <summary>
    /// 技能预制体
    /// </summary>
    public GameObject[] playerSkills;

    public GameObject specialShootBulletEffect;

    public GameObject bulletHitEffect;

    public Transform skillShootLaunchPoint;

    public GameObject skillShootEffect;

    public GameObject skillShootBullet;

    public GameObject skillShootHitEffect;

    public float currentSkillEnergy;

    /// <summary>
    /// 护盾的预制体
    /// </summary>
    public GameObject shieldEffect;

    /// <summary>
    /// 带角色的传送门的第一个节点
    /// </summary>
    public Transform transportShowFirstPoint;

    /// <summary>
    /// 出发阴影
    /// </summary>
    public GameObject newShadowEffect;

    /// <summary>
    /// 乘坐载具的出场特效
    /// </summary>
    public GameObject mountAppearEffect;

    /// <summary>
    /// 上墙特效
    /// </summary>
    public GameObject overWallEffect;

    /// <summary>
    /// Records that the slope speed boost is active, so leaving the slope restores the original
    /// move speed only once.
    /// </summary>
    private bool isDownHill = false;

    /// <summary>
    /// -1 means no mount is equipped; EquipMount sets it and UnEquipMount and Initialize reset it.
    /// </summary>
    public int m_currentMountID = -1;

    public float skillEnergyNum = 100;

    [HideInInspector]
    public float tempSkillLastTime;

    /// <summary>
    /// Added to originJumpSpeed, not to the normal move speed, while riding a slope piece.
    /// </summary>
    private float downHillAccSpeed = 2f; //下坡额外的加速度
    #endregion

    #region 阴影相关
    #region 竖直的阴影
    /// <summary>
    /// 显示竖直的阴影
    /// </summary>
    public void ShowVerticleShadow()
    {
        GameHelper.SetActiveSafely(overWallEffect, true);
    }
    
    /// <summary>
    /// 隐藏竖直的阴影
    /// </summary>
    public void HideVerticleShadow()
    {
        GameHelper.SetActiveSafely(overWallEffect, false);
    }
    #endregion
    #region 出发阴影
    /// <summary>
    /// 显示出发阴影
    /// </summary>
    public void ShowFloorShadow()
    {
        GameHelper.SetActiveSafely(newShadowEffect, true);
    }
    
    /// <summary>
    /// 隐藏出发阴影
    /// </summary>
    public void HideFloorShadow()
    {
        GameHelper.SetActiveSafely(newShadowEffect, false);
    }
    #endregion
    #endregion
    public virtual void Initialize()
    {
        // The maximum energy is only read from MountDataMgr during a fight with a mount id of 0 or
        // more; otherwise the inspector value stays.
        if (UImgr.instance != null && UImgr.isInFighting)
        {
            if (m_testMountID > -1)
            {
                m_maxMountEnergyPoint = MountDataMgr.instance.GetCurMountEnergy(m_testMountID);
            }
        }
        m_currentMountEnergyPoint = 0;
        m_currentMountID = -1;
        m_flags = GetComponent<GameActorFlags>();
        int tid = GameManager.instance.m_playerID;
        m_attackInfo = PlayerSkillManager.Instance.GetPlayerSkill(tid);
        if (m_attackInfo == null)
        {
            Debug.LogError("不存在");
        }
        // Role and mount ids are copied before m_flags.Init so Init can use them, and m_isMountHit
        // is cleared after Init.
        m_flags.m_roleID = m_attackInfo.roleI;
        m_flags.m_mountID = m_testMountID;
        m_flags.Init();
        m_flags.m_isMountHit = false;

        m_flags.m_actor = this;

        if (PlayerDataMgr.instance != null)
        {
            //读取数据
            m_flags.m_hp = m_flags.m_maxHp = PlayerDataMgr.instance.GetCurPlayerMaxHp() + PetDataMgr.instance.GetPetMaxHp(m_testPetID) + WingDataMgr.instance.GetWingMaxHp(WingDataMgr.instance.curWingId);
        }

        m_physics = GetComponent<GameActorPhysics>();
        m_stateMachine = GetComponent<GameActorStateMachine>();
        m_animation = GetComponent<GameActorAnimation>();
        m_rigid = GetComponent<Rigidbody>();

        // Physics receives these references instead of finding them itself, so this must happen
        // before its first update.
        m_physics.m_flags = m_flags;
        m_physics.m_rigid = m_rigid;
        m_physics.m_stateMachine = m_stateMachine;

        m_animation.Initialize(this);

        m_stateMachine.InitStateMachine();

    }

    public void FixedUpdate()
    {

        // The ground check runs first so the pitch it picks is applied in the same step, before
        // the state machine and animation read the transform.
        OnHitFloor();

        UpdateMountRotate();

        m_stateMachine.UpdateStateMachine();
        m_animation.UpdateAnimation();

        UpdateFlags();
        // Counts fixed steps; UpdateFlags above uses Time.deltaTime, which Unity reports as the
        // fixed step length inside FixedUpdate.
        m_flags.updateFrame++;
    }

    /// <summary>
    /// 时刻监测角色碰撞到的东西
    /// </summary>
    private void OnHitFloor()
    {
        RaycastHit hit;
        // The ray starts 0.1 above the pivot and runs along the actor's own down axis, which tilts
        // with the actor, with no length limit.
        if (Physics.Raycast(transform.position + Vector3.up * 0.1f, -transform.up, out hit))
        {
            // A hit counts as ground only when it is within 0.16 of the pivot, for example a hit
            // 0.05 below it. Any such hit resets the camera follow height, whatever its layer.
            if ((transform.position - hit.point).magnitude < 0.16f)
            {
                GameManager.instance.m_mainCameraFollow.SetFollowTarget(transform, transform.position.y);

                //射线下层有地的时候
                if (hit.collider.gameObject.layer == LayerMask.NameToLayer("Road") && m_flags.m_hp > 0 && UImgr.isInFighting)
                {
                    ShowFloorShadow();
                    SetMountRotate(hit);
                }
                else
                {
                    HideFloorShadow();
                }
            }
            else
            {
                HideFloorShadow();
            }
        }
        else
        {
            HideFloorShadow();
        }
    }

    /// <summary>
    /// 设置坐骑角度
    /// </summary>
    /// <param name="hit"></param>
    public void SetMountRotate(RaycastHit hit)
    {
        // The SceneItem is looked up on the collider's parent, not on the collider itself. A
        // non-null m_direction marks a directional slope piece.
        SceneItem sceneItem = hit.collider.transform.parent.GetComponent<SceneItem>();
        Transform tempChoiceTran = hit.collider.gameObject.transform;
        if (sceneItem != null && sceneItem.m_direction != null)
        {
            //射中的方向性物体，直接将欧拉角设置为0，
            if (m_flags.m_jumpNow || m_flags.m_jumpTimes > 0)
            {
                m_mountEulerAngle = Vector3.zero;
            }
            else
            {
                isDownHill = true;
                // Reassigned on every fixed step spent on the slope.
                m_physics.m_moveSpeed = m_physics.originJumpSpeed + downHillAccSpeed;
                float tempAngle = 0;
                // A negative dot means the piece faces away from world forward, so its pitch sign
                // is flipped.
                float tempDot = Vector3.Dot(tempChoiceTran.forward, Vector3.forward);
                tempAngle = tempChoiceTran.eulerAngles.x;
                if (tempDot < 0)
                {
                    tempAngle = -tempAngle;
                }
                // Unity reports eulerAngles.x in 0..360, so for example 350 becomes -10, a small
                // upward pitch instead of a near full turn.
                if (tempAngle > 270)
                {
                    tempAngle -= 360;
                }
                m_mountEulerAngle = new Vector3(tempAngle, 0f, 0f);
            }
        }
        else
        {
            if (isDownHill)
            {
                isDownHill = false;
                // Restores the speed saved in physics when leaving a slope piece.
                m_physics.m_moveSpeed = m_physics.m_originalMoveSpeed;
            }
            m_mountEulerAngle = Vector3.zero;
        }
    }

    public void UpdateMountRotate()
    {
        // Yaw and roll are forced to zero every fixed step, so any rotation set elsewhere on y or
        // z is overwritten.
        transform.eulerAngles = new Vector3(m_mountEulerAngle.x, 0, 0);
    }

    /// <summary>
    /// 更新坐骑能量，如果返回的true代变身坐骑能用
    /// </summary>
    /// <param name="dt"></param>
    /// <returns></returns>
    public bool UpdateMountEnergy(float dt)
    {
        // In a win, a boss fight, an award level or before the game starts, no energy is added and
        // the callback is not fired.
        if (m_flags.isWin)
        {
            return false;
        }

        if (GameManager.instance.isInBossState)
        {
            return false;
        }

        if (GameManager.instance.isInAwardLevel)
        {
            return false;
        }
        if (GameManager.instance.stateBeforeBeginGame)
        {
            return false;
        }
        // The cap is the mount's energy property times the UI multiplier, truncated. For example,
        // 7 × 1.5 = 10.5 gives 10. m_testMountID must be a valid key into allMountProperties.
        int maxPower = (int)(MountDataMgr.instance.allMountProperties[m_testMountID].energy * UImgr.instance.mountMaxEnergyTimes);
        m_currentMountEnergyPoint += dt;

        if (m_currentMountEnergyPoint >= maxPower)
        {
            m_currentMountEnergyPoint = maxPower;
        }

        // Fired on every counted step, after clamping, so listeners never see a value above the
        // cap.
        OnMountEnergyChange();

        if (m_currentMountEnergyPoint >= maxPower)
        {
            // Returns true on every call while the energy stays full, not just on the step it
            // fills.
            return true;
        }

        return false;
    }

    /** 增加坐骑能量
     * @ num :能量增加数目
     */
    public void AddMountEnergyPoint(float num)
    {
        // Neither clamps nor fires the callback; the next UpdateMountEnergy clamps the value and
        // reports it.
        m_currentMountEnergyPoint += num;
    }

    public void ClearMountEnery()
    {
        m_currentMountEnergyPoint = 0f;
    }


    void OnMountEnergyChange()
    {
        if (m_mounteneryChangeCallback != null)
        {
            // The reported maximum uses m_maxMountEnergyPoint, not the allMountProperties value
            // that UpdateMountEnergy clamps against.
            int maxPower = (int)(m_maxMountEnergyPoint * UImgr.instance.mountMaxEnergyTimes);
            m_mounteneryChangeCallback(m_currentMountEnergyPoint, maxPower);
        }
    }

    #region Flags
    public void UpdateFlags()
    {
        m_flags.UpdateFlags(Time.deltaTime);
        // Subclasses hook in here after the shared flag timers have advanced.
        OnUpdateFlags();
    }

    protected virtual void OnUpdateFlags() { }
    #endregion

    public virtual bool IsPlayer
    {
        get { return false; }
    }

    public virtual float GetHP()
    {
        return 0;
    }
    
    public virtual void OnHurt(float damage,bool isoriginposrevive = true)
    {

        // Guards in order: a dead actor, a spring, dragon acceleration, ultra mode or an active
        // shield each ignore the hit completely.
        if (m_flags.m_hp <= 0f)
        {
            return;
        }

        if (m_flags.m_isOnSpring)
        {
            return;
        }

        if (m_flags.isDragonAcceState)
        {
            return;
        }

        if (m_flags.m_isUltraMode)
        {
            return;
        }

        if (m_flags.m_isEquipShield)
        {
            if (Application.isEditor)
            {
                Debug.Log("免疫伤害");
            }
            return;
        }

        // An active mount takes the hit instead of the rider and grants a 1.5 second shield. A
        // trial mount ignores the damage and gets no shield.
        if (m_flags.m_isEquipMount && !m_flags.mountInvalid)
        {
            if (!m_flags.m_isTrialMount)
            {
                m_mount.MountDamage(damage);
                m_flags.EquipShield(1.5f, false);
            }
        }
        else
        {
            // The last-kill panel is left untouched in test mode.
            if (!GroundManager.instance.m_isTestMode)
            {
                FightUIPanelMgr.instance.SetResetLastKillPanel();
            }

            m_flags.m_hp -= damage;

            // In levels 25 and 26 a hit that would drop hit points to zero or below leaves them at
            // 1, which then takes the survive branch with a shield.
            if (UImgr.instance.curLevelId == 25 || UImgr.instance.curLevelId == 26)
            {
                if (m_flags.m_hp <= 0)
                {
                    m_flags.m_hp = 1;
                }
            }
            FightUIPanelMgr.instance.SetShowHurtImg();
            MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsFight[(int)MusicMgr.ClipEffect.Hurt], MusicType.Sound);

            // Anything below 1 counts as death and is clamped to 0, so a value such as 0.5 also
            // dies.
            if (m_flags.m_hp < 1f)
            {
                m_flags.m_hp = 0f;
                if (GameManager.instance.endlessModeDifficulty == EndlessModeDifficulty.Boss)
                {
                    GroundManager.instance.isOriginPosRevive = true;
                }
                // The model is put back under the actor root with a zero local transform before
                // the mount is destroyed.
                m_playerModelTran.SetParent(this.transform);
                m_playerModelTran.localPosition = Vector3.zero;
                m_playerModelTran.localEulerAngles = Vector3.zero;
                if (m_mount != null)
                {
                    Destroy(m_mount.gameObject);
                    m_flags.m_isEquipMount = false;
                }
                // In Boss mode the origin-revive flag is always true, because the line above sets
                // it and the else-if skips Boss mode. In other modes the parameter decides.
                if (isoriginposrevive)
                {
                    GroundManager.instance.isOriginPosRevive = true;
                }
                else if (GameManager.instance.endlessModeDifficulty != EndlessModeDifficulty.Boss)
                {
                    GroundManager.instance.isOriginPosRevive = false;
                }
            }
            else
            {
                // Surviving a hit grants a 1 second shield and runs the flags' hurt handling.
                m_flags.EquipShield(1f, false);
                m_flags.OnHurt();
            }

            if (RoleInfoPanelMgr.instance != null)
            {
                RoleInfoPanelMgr.instance.SetShowRoleInfo(m_testRoleID, (int)m_flags.m_hp, (int)m_flags.m_maxHp);
            }
        }

    }

    public bool IsAlive
    {
        // The actor is alive only when it has positive hit points and the state machine is not in
        // Dead.
        get { return (m_flags.m_hp > 0) && (m_stateMachine.GetCurrentState() != ActionType.Dead); }
    }

    public virtual float GetMoveSpeed()
    {
        return 0;
    }

    public virtual void Attack()
    {

    }

    public bool GetIsHaveMount()
    {
        // Whether a mount is available depends on the configured id, not on whether m_mount is
        // currently equipped.
        if (m_testMountID >= 0)
        {
            return true;
        }
        return false;
    }

    //装上坐骑
    public virtual void EquipMount()
    {
        // Loads the prefab named by the id in m_flags.m_mountID, which SetChangeThingId and
        // Initialize keep in step with m_testMountID.
        Object p = Resources.Load(string.Format("Mount/Mount{0}", m_flags.m_mountID));

        GameObject tGameObject = Instantiate(p) as GameObject;
        //将这个物体以及其子物体全部设为玩家层
        Transform[] tempChildren = tGameObject.GetComponentsInChildren<Transform>();
        // Moves the mount and all of its children to the Player layer.
        for (int i = 0; i < tempChildren.Length; i++)
        {
            tempChildren[i].gameObject.layer = LayerMask.NameToLayer("Player");
        }
        m_mount = tGameObject.GetComponent<BaseMount>();

        m_mount.Actor = this;
        m_mount.AddHPToMax();
        // Parented to the actor with an identity local transform, so the mount follows the actor's
        // pitch from UpdateMountRotate.
        m_mount.transform.SetParent(this.transform);
        m_mount.transform.localPosition = Vector3.zero;
        m_mount.transform.localRotation = Quaternion.Euler(0, 0, 0);
        m_mount.transform.localScale = Vector3.one;

        m_mountAnimator = m_mount.GetComponent<Animator>();

        m_mount.EquipMount();
        m_currentMountID = m_flags.m_mountID;

        // Character-type mounts switch to a fixed weapon id. Other mounts take the weapon
        // currently selected in WeaponDataMgr.
        if (m_mount.mType == MountType.Character)
        {
            m_testWeaponID = 2;
        }
        else
        {
            m_testWeaponID = WeaponDataMgr.instance.GetCurWeaponId();
        }

        if (UImgr.isInFighting && FightUIPanelMgr.instance != null)
        {
            // The mount hit points listener is only added when the mount has no callback yet.
            if (m_mount.GetComponent<BaseMount>().m_hpCallBack == null)
            {
                GameManager.instance.AddMountHpListener(FightUIPanelMgr.instance.SetRefreshMountHp);
            }
        }
    }

    //摧毁坐骑
    public virtual void UnEquipMount()
    {
        if (m_mount != null)
        {
            // The mount's own teardown runs first, then the flags' end-of-mount handling; the
            // field is cleared afterwards, so a second call only logs.
            m_mount.UnEquipMount();
            m_flags.OnMountEndHandled();
            m_currentMountID = -1;
            m_mount = null;
        }
        else
        {
            Debug.LogError("没有坐骑");
        }
    }

    /// <summary>
    /// 释放技能
    /// </summary>
    public void SetCastSkill()
    {
        switch (m_testRoleID)
        {
            //乱刺技能
            case 0:
            case 1:
                {
                    // The height comes from projecting the world origin through the UI camera to
                    // the screen and back through the main camera. x and z come from the actor.
                    Vector3 screen_pos = UImgr.instance.uiCamera.WorldToScreenPoint(Vector3.zero);
                    Vector3 world_pos = Camera.main.ScreenToWorldPoint(screen_pos);//UI对应世界坐标点

                    Vector3 cast_pos = new Vector3(transform.position.x, world_pos.y, transform.position.z);
                    // The skill prefab is picked by role id, so playerSkills needs an entry at
                    // that index. It is pooled under the main camera.
                    var skillObject = UIObjectPool.instance.GetObjectByName(playerSkills[m_testRoleID], Camera.main.transform, true, false, cast_pos, true);
                    if (skillObject.GetComponent<AutoHide>() != null)
                    {
                        // Pooled objects with AutoHide get the role's skill duration as their hide
                        // delay.
                        skillObject.GetComponent<AutoHide>().delayHideTime = PlayerDataMgr.instance.GetSkillLastTime(m_testRoleID);
                    }
                }
                break;
            //变身人技能
            case 2:
                {
                    m_flags.isCastingSkill = true;

                    tempSkillLastTime = PlayerDataMgr.instance.GetSkillLastTime(m_testRoleID);
                    m_flags.castSkillTimer = 0f;

                    // The original shaders are saved in renderer order so they can be restored by
                    // index. Accessing .material gives each renderer its own material instance
                    // before the shader is swapped.
                    m_flags.playerShader.Clear();
                    for (int i = 0; i < m_skinMeshRendererList.Count; i++)
                    {
                        m_flags.playerShader.Add(m_skinMeshRendererList[i].material.shader);
                        m_skinMeshRendererList[i].material.shader = Shader.Find("Particles/Additive");
                    }
                }
                break;
            case 3:
                {
                    // Role 3 disables the skill cooldown and opens the award transport door;
                    // unknown roles do nothing.
                    m_flags.canCDInSkillState = false;
                    GameManager.instance.SetTriggerTransportDoor_Award();
                }
                break;
            default:
                {

                }
                break;
        }
    }

    /// <summary>
    /// 展现召唤坐骑的UI界面
    /// </summary>
    public void SetShowCallMountUI()
    {
        if (FightUIPanelMgr.instance != null)
        {
            // The coroutine runs on this actor, so Unity stops it if this object is deactivated or
            // destroyed.
            StartCoroutine(FightUIPanelMgr.instance.SetShowCallMountWarning());
        }
    }

    /// <summary>
    /// 根据传入的宠物ID和坐骑ID和翅膀ID对应修改
    /// </summary>
    /// <param name="petid"></param>
    /// <param name="mountid"></param>
    /// <param name="wingid"></param>
    public void SetChangeThingId(int petid, int mountid, int wingid)
    {
        // The original mount id is kept separately from m_testMountID.
        m_testMountID = mountid;
        originMountId = m_testMountID;
        if (GameManager.instance.endlessModeDifficulty != EndlessModeDifficulty.AwardLevel && GameManager.instance.endlessModeDifficulty != EndlessModeDifficulty.Boss)
        {
            // Outside award and boss modes, records whether a mount was already equipped, marks
            // the mount hit and counts the call-mount achievement.
            m_flags.m_isMountDestroy = m_mount != null;

            m_flags.m_isMountHit = true;
            GameManager.instance.AddAchievemetnNum(AchievementType.CallMount, 1);
        }

        FightUIPanelMgr.instance.SetIntiMountInfo(m_testMountID);

        m_flags.m_mountID = m_testMountID;
        m_testPetID = petid;
        m_testWingId = wingid;

        // The energy maximum and hit points are refreshed for the new mount, pet and wing; the
        // visuals change later in SetShowNewThing.
        m_maxMountEnergyPoint = MountDataMgr.instance.GetCurMountEnergy(m_testMountID);

        //加到最大血量
        m_flags.SetHPToMax();
    }

    /// <summary>
    /// 展现召唤新东西的方法
    /// </summary>
    public void SetShowNewThing()
    {
        // Visuals are rebuilt from the ids that SetChangeThingId stored.
        GameManager.instance.Player.TrialRoleHit(PlayerDataMgr.instance.curPlayerId);

        SetShowNewPet();
        SetShowNewWing();
    }

    /// <summary>
    /// 展现召唤宠物
    /// </summary>
    public void SetShowNewPet()
    {
        if (currentPet != null)
        {
            // The old pet is always removed, even when no new one is spawned because the id is -1
            // or the mode is boss or award.
            Destroy(currentPet.gameObject);
        }

        //如果宠物ID大于-1
        if (m_testPetID > -1)
        {
            //召唤颜色不同的宠物
            if (GameManager.instance.endlessModeDifficulty != EndlessModeDifficulty.Boss && GameManager.instance.endlessModeDifficulty != EndlessModeDifficulty.AwardLevel)
            {
                SetBornPet();
            }
        }
    }

    /// <summary>
    /// 显示新的翅膀
    /// </summary>
    public void SetShowNewWing()
    {
        // The EquipmentController is fetched from the model transform, not from the
        // equipmentController field.
        m_playerModelTran.GetComponent<EquipmentController>().SetShowAppropriateWing(m_testWingId);
    }

    /// <summary>
    /// 展现乘坐载具的特效
    /// </summary>
    public void SetShowMountAppearEffect()
    {
        // Turning the effect off first makes its activation happen again even when it is already
        // shown.
        GameHelper.SetActiveSafely(mountAppearEffect, false);
        GameHelper.SetActiveSafely(mountAppearEffect, true);
    }

    /// <summary>
    /// 召唤宠物
    /// </summary>
    public void SetBornPet()
    {
        Object p = Resources.Load(string.Format("Pet/Pet{0}", m_testPetID));   //根据召唤的物品信息创建对象
        // The pet starts at the actor's position but is not parented to it.
        GameObject tGameObject = Instantiate(p) as GameObject;
        tGameObject.transform.position = transform.position;
        currentPet = tGameObject.GetComponent<PetController>();
    }
}
