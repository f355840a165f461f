using UnityEngine;
#if UNITY_IOS
using UnityEngine.SocialPlatforms.GameCenter;
#endif
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class PlayerControl : GameActor
{
    public Transform m_headTran;//射击点

    //试玩模块
    Tween m_tween;
    Callback_Void_Void m_jumpCallBack;
    public Transform uiSceneCameraTran;

    public Transform HeadTran
    {
        get { return m_headTran; }
        private set { m_headTran = value; }
    }

    public Tween GuideLineTween
    {
        get { return m_tween; }
    }

    void OnDisable()
    {
        GameHelper.SetActiveSafely(m_mountShowEffect, false);
    }

    public override void Initialize()
    {
        if (UImgr.instance != null)
        {
            if (MountDataMgr.instance.curMountId < 0)
            {
                if (UImgr.isInFighting)
                {
                    m_testMountID = MountDataMgr.defaultMountId;
                }
                else
                {
                    m_testMountID = -1;
                }
            }
            else
            {
                m_testMountID = MountDataMgr.instance.curMountId;
            }
            originMountId = m_testMountID;
            m_testRoleID = GameManager.instance.m_playerID;
            m_testPetID = PetDataMgr.instance.GetCurPetId();
            m_testWingId = WingDataMgr.instance.GetCurWingId();
            m_testWeaponID = WeaponDataMgr.instance.GetCurWeaponId();
            if (UImgr.isInFighting)
            {
                if (UImgr.instance.GetCurLevelId() == 25)
                {
                    m_testMountID = -1;
                    m_testRoleID = 0;
                    m_testPetID = -1;
                    m_testWingId = -1;
                }else if (UImgr.instance.GetCurLevelId() == 26)
                {
                    m_testMountID = MountDataMgr.defaultMountId;
                    m_testRoleID = 0;
                    m_testPetID = -1;
                    m_testWingId = -1;
                }
            }
        }

        if (UImgr.instance != null && UImgr.instance.isDemo)
        {
            m_testMountID = -1;
        }

        Object playerPrefab = Resources.Load(string.Format("Player/Player{0}", m_testRoleID));
        GameObject modelobject = Instantiate(playerPrefab) as GameObject;
        Transform[] ts = modelobject.GetComponentsInChildren<Transform>();

        for (int i = 0; i < ts.Length; i++)
        {
            ts[i].gameObject.layer = LayerMask.NameToLayer("Player");
        }

        if (UImgr.instance != null && UImgr.isInFighting)
        {
            equipmentController = modelobject.GetComponent<EquipmentController>();
            equipmentController.SetShowAppropriateWing(m_testWingId);
        }


        modelobject.transform.SetParent(transform);
        modelobject.transform.localPosition = Vector3.zero;
        modelobject.transform.localScale = Vector3.one;
        modelobject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        RuntimeAnimatorController playerController = Resources.Load("Animator/Player0") as RuntimeAnimatorController;
        modelobject.GetComponent<Animator>().runtimeAnimatorController = playerController;
        m_playerModelTran = modelobject.transform;
        modelobject.AddComponent<PlayerAnimatorReciver>();
        m_animator = modelobject.GetComponent<Animator>();
        Transform[] trans = modelobject.GetComponentsInChildren<Transform>();
        m_skinMeshRendererList.Clear();
        for (int i = 0; i < trans.Length; i++)
        {
            if (trans[i].name == "Bip001 HeadNub" || trans[i].name == "Bip001 Head")
            {
                if (m_headTran == null)
                {

                    m_headTran = trans[i];
                }
            }
            if (trans[i].name == "Bip001 Spine")
            {
                m_walkableWallPoint = trans[i];
            }

            if (trans[i].GetComponent<SkinnedMeshRenderer>() != null)
            {
                m_skinMeshRendererList.Add(trans[i].GetComponent<SkinnedMeshRenderer>());
            }

        }
        if (m_headTran == null)
        {
            Debug.LogError("Can't Finde Head Position");
        }
        if (m_walkableWallPoint == null)
        {
            Debug.LogError("Can't Find Walk Point");
        }

        if (UImgr.instance != null && UImgr.isInFighting && m_testPetID>-1 && GameManager.instance.endlessModeDifficulty != EndlessModeDifficulty.Boss)
        {
            Object petPrefab = Resources.Load(string.Format("Pet/Pet{0}", m_testPetID));
            GameObject petModelObject = Instantiate(petPrefab) as GameObject;
            petModelObject.transform.position = transform.position;
            currentPet = petModelObject.GetComponent<PetController>();
        }
        base.Initialize();
    }

    //获得技能
    public void TrialRoleHit(int roleid)
    {
        if (m_testRoleID == roleid)
        {
            return;
        }
        m_testRoleID = roleid;

        GameManager.instance.m_playerID = roleid;
        if (UImgr.isInFighting && FightUIPanelMgr.instance != null)
        {
            PlayerSkillCDController.instance.SetRefreshPlayerSkillInfo(m_testRoleID);
        }

        //刷新状态
        if (m_flags.isCastingSkill)
        {
            m_flags.isCastingSkill = false;
        }

        m_attackInfo = PlayerSkillManager.Instance.GetPlayerSkill(roleid);

        if (m_attackInfo == null)
        {
            Debug.LogError("不存在");
        }

        m_flags.m_roleID = m_attackInfo.roleI;

        m_flags.SetHPToMax();

        Object playerPrefab = Resources.Load(string.Format("Player/Player{0}", m_testRoleID));
        GameObject modelobject = Instantiate(playerPrefab) as GameObject;

        Vector3 position = m_playerModelTran.position;
        Quaternion rotation = m_playerModelTran.rotation;

        modelobject.transform.SetParent(transform);
        if (m_mount != null)
        {
            modelobject.transform.position = position;
            modelobject.transform.localScale = Vector3.one;
            modelobject.transform.rotation = rotation;
        }
        else
        {
            modelobject.transform.localPosition = Vector3.zero;
            modelobject.transform.localScale = Vector3.one;
            modelobject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }



        //主角更换需要保留之前动画状态
        Destroy(m_playerModelTran.gameObject);
        m_headTran = null;

        Transform[] ts = modelobject.GetComponentsInChildren<Transform>();

        for (int i = 0; i < ts.Length; i++)
        {
            ts[i].gameObject.layer = LayerMask.NameToLayer("Player");
        }



        m_playerModelTran = modelobject.transform;

        equipmentController = modelobject.GetComponent<EquipmentController>();
        equipmentController.SetShowAppropriateWing(m_testWingId);

        RuntimeAnimatorController playerController = Resources.Load("Animator/Player0") as RuntimeAnimatorController;
        modelobject.GetComponent<Animator>().runtimeAnimatorController = playerController;
        modelobject.AddComponent<PlayerAnimatorReciver>();
        m_animator = modelobject.GetComponent<Animator>();
        if (m_mount != null)
        {
            m_mount.EquipMount();
            m_animator.SetInteger(PlayerAnimatorString.MountI, m_flags.m_mountID);
        }

        m_animator.SetBool(PlayerAnimatorString.IsOnMount, m_flags.m_isEquipMount);

        m_flags.m_isAttackOver = true;

        Transform[] trans = modelobject.GetComponentsInChildren<Transform>();
        m_skinMeshRendererList.Clear();
        for (int i = 0; i < trans.Length; i++)
        {
            if (trans[i].name == "Bip001 HeadNub" || trans[i].name == "Bip001 Head")
            {
                if (m_headTran == null)
                {
                    m_headTran = trans[i];
                }
            }
            if (trans[i].name == "Bip001 Spine")
            {
                m_walkableWallPoint = trans[i];
            }

            if (trans[i].GetComponent<SkinnedMeshRenderer>() != null)
            {
                m_skinMeshRendererList.Add(trans[i].GetComponent<SkinnedMeshRenderer>());
            }

        }
        if (m_headTran == null)
        {
            Debug.LogError("Can't Find Head Position");
        }
        if (m_walkableWallPoint == null)
        {
            Debug.LogError("Can't Find Walk Point");
        }

    }

    public void Jump()
    {
        if (GameManager.instance.sheildJumpBtn)
        {
            return;
        }
        m_flags.m_jumpNow = true;
    }

    public override void Attack()
    {
        if (GameManager.instance.sheildJumpBtn)
        {
            return;
        }

        if (m_mount == null)
        {
            m_flags.AttackHit();

            if (m_stateMachine.GetCurrentState() == ActionType.Attack)
            {
                m_flags.m_isNextAttack = true;
                m_flags.m_nextAttackIndex = m_flags.m_currentAttackI + 1 > m_flags.m_maxAttackI[m_flags.m_roleID] ? 0 : m_flags.m_currentAttackI + 1;
            }


        }
        else
        {
            if (m_mount.mType == MountType.Bird)
            {
                if (!m_flags.isSpecialSkillState)
                {
                    m_flags.specialShootStateOne = true;
                    m_flags.specialShootStateTwo = true;
                }
                m_flags.AttackHit();

                if (m_stateMachine.GetCurrentState() == ActionType.MountAttack)
                {
                    m_flags.m_isNextAttack = true;
                }
            }
            else if (m_mount.mType == MountType.Animal)
            {
                m_flags.AttackHit();

                if (m_stateMachine.GetCurrentState() == ActionType.MountAttack)
                {
                    m_flags.m_isNextAttack = true;
                }
            }
            else
            {
                Debug.LogError("坐骑类型错误");
            }
        }
    }

    public void ApplyDamage()
    {
    }

    public void Run()
    {

    }

    void OnTriggerEnter(Collider other)
    {

        GameUnilt unit = other.GetComponent<GameUnilt>();
        if (unit)
        {
            unit.HitByPlayer(this, other);
        }
        else if (other.CompareTag(TagKey.DeadZone))
        {
            m_rigid.useGravity = false;
            m_rigid.velocity = Vector3.zero;
            GameManager.instance.sheildJumpBtn = true;
            GroundManager.instance.isOriginPosRevive = false;
            if (m_flags.m_isEquipShield)
            {
                ResetPosition();
                return;
            }
            OnHurt((int)(45f * UImgr.instance.obtacleDifficulty), false);

            if (m_flags.m_hp > 0)
            {
                ResetPosition();
            }
            else
            {
                GameManager.instance.m_mainCameraFollow.StopFollow();
            }
        }
        else if (other.CompareTag(TagKey.WinZone))
        {
            SetFuncOfAfterWin(other.gameObject);
        }
    }

    public void SetFuncOfAfterWin(GameObject go = null)
    {
        m_flags.isWin = true;
        FightUIPanelMgr.instance.SetExitSelf();
        StartCoroutine(StopMove(go));
    }

    IEnumerator StopMove(GameObject go)
    {
        yield return new WaitForSeconds(0.1f);
        if (go != null)
        {
            MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsFight[(int)MusicClipFight.SoundHitWinZone], MusicType.Sound, false);
            GameHelper.SetActiveSafely(go.transform.GetChild(0).gameObject, false);
            Object effectObject = Resources.Load("Effect/KillMonsterEffect");
            UIObjectPool.instance.GetObjectByName((GameObject)effectObject, GameManager.instance.m_mainCameraFollow.transform, true, true, new Vector3(0, 0, 5f), true);
        }
        yield return new WaitForSeconds(1.2f);
        GameManager.instance.m_mainCameraFollow.StopFollow();
        yield return new WaitForSeconds(2f);
        m_physics.m_moveSpeed = 0f;
        SuccessPanel.SetOpenSelf();
    }
    void OnCollisionExit(Collision other)
    {
        m_physics.m_isOnFloor = false;
    }

    public void ResetPosition()
    {
        m_physics.m_moveSpeed = 0f;
        GameManager.instance.m_mainCameraFollow.StopFollow();
        Vector3 cam_beginpos = GroundManager.instance.GetRelivePoint();
        GameManager.instance.m_mainCameraFollow.SetBeginMoveCamWhenRelive(cam_beginpos,DoSomeThingLevelHole);
    }

    public void DoSomeThingLevelHole()
    {
        m_rigid.useGravity = true;
        GameManager.instance.sheildJumpBtn = false;
        m_physics.m_moveSpeed = m_physics.m_originalMoveSpeed;
        transform.position = GroundManager.instance.GetRelivePoint();
        GameManager.instance.m_mainCameraFollow.Refollow();
        //开启复活特效
        GameHelper.SetActiveSafely(m_reliveEffect, true);
    }

    public void Relive()
    {
        if (GroundManager.instance.isOriginPosRevive)
        {
            DoSomeThingWhenRelive();
            return;
        }
        m_rigid.velocity = Vector2.zero;
        m_physics.m_moveSpeed = 0f;
        Vector3 cam_beginpos = GroundManager.instance.GetRelivePoint();
        GameManager.instance.m_mainCameraFollow.SetBeginMoveCamWhenRelive(cam_beginpos, DoSomeThingWhenRelive);
    }

    public void DoSomeThingWhenRelive()
    {
        m_rigid.useGravity = true;
        GameManager.instance.sheildJumpBtn = false;
        m_physics.m_moveSpeed = m_physics.m_originalMoveSpeed;
        transform.position = GroundManager.instance.GetRelivePoint();
        GameManager.instance.reviveTimes++;
        m_flags.SetHPToMax();
        GameManager.instance.m_mainCameraFollow.Refollow();
        //开启复活特效
        GameHelper.SetActiveSafely(m_reliveEffect, true);
        m_flags.EquipShield(3f, true);
        
        if (m_flags.mountInvalid)
        {
            m_flags.m_isMountHit = true;
            m_flags.m_mountID = MountDataMgr.defaultMountId;
            m_testMountID = MountDataMgr.defaultMountId;
        }
    }

    #region 弹簧
    public void OnGuideLine(float moveSpeed, Tween tween)
    {
        m_flags.m_isOnSpring = true;
        m_flags.m_guideLineMoveSpeed = moveSpeed;

        m_tween = tween;
    }
    #endregion

    #region 绳子
    public void OnRope()
    {
        m_flags.m_isOnRope = true;
    }

    public void LeaveRope()
    {
        m_flags.m_isOnRope = false;
    }

    #endregion

    #region  飞机
    public void LeavePlane()
    {

    }
    #endregion 

    #region 加速
    public void Acclertate()
    {

    }
    #endregion
    public override bool IsPlayer { get { return true; } }

    public override float GetMoveSpeed()
    {
        return m_physics.m_moveSpeed;
    }

    public override void OnHurt(float damage, bool isoriginposrevive = true)
    {
        base.OnHurt(damage, isoriginposrevive);
    }
}
