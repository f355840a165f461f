/*
 * Runs the first form of the GayBoss. The boss keeps a fixed offset from the player while in Move,
 * drifts back into place while in Recovery, and attacks through its state classes. When its hp
 * runs out it turns into a GayRobot: the robot is spawned hidden, the boss glides onto the robot's
 * body, and then control passes to GayRobotController.SetInitInfo. The global
 * isInGayBossTransformstate flag raised here is read by other enemies.
 */
using DG.Tweening;
using UnityEngine;

public class GayBossController : BaseBossController
{
    /// <summary>
    /// Set in Awake to the most recently woken instance; the state classes reach it through
    /// GetComponent instead.
    /// </summary>
    public static GayBossController instance;

    public Vector3 offsetToPlayer;           //与玩家的偏移量
    /// <summary>
    /// Height fixed in OnEnable, so following the player never changes the boss's y.
    /// </summary>
    private float posY;
    public float originAngleY = 125;
    public float angleY = 207;
    public Transform boneTran;       //用来确定boss的位置，与机器人的骨架对齐
    public GameObject gayRobot;
    public Transform targetTransformTran;         //变身的目标位置
    public Vector3 gayRobotOffsetToPlayer;

    public GameObject attack2Effect;
    public Vector3 attack2EffectOffset;
    public GameObject attackEffect;

    /// <summary>
    /// Resources path of the guide shown the first time an ice obstacle appears.
    /// </summary>
    private string guideIcePath = "Road/Utils/roadGuideIceObtacle";
    public Transform gayBossTheLastTran;

    void Awake()
    {
        instance = this;
    }

    public override void OnEnable()
    {
        base.OnEnable();
        //根据初始值进行初始化
        posY = GameManager.instance.oldPlayerPos.y + offsetToPlayer.y;
        // x and y come from oldPlayerPos plus the offset, but z is 30 ahead of the player rather
        // than offsetToPlayer.z.
        Vector3 initV3 = new Vector3(GameManager.instance.oldPlayerPos.x, GameManager.instance.oldPlayerPos.y, player.transform.position.z) + new Vector3(offsetToPlayer.x, offsetToPlayer.y, 30); //用来确保起点的位置                
        transform.position = initV3;
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, originAngleY, transform.localEulerAngles.z);
    }

    public override void Start()
    {
        base.Start();
        bossState = StoneBossState.None;
        if (esController != null)
        {
            esController.SetChangeState(BiontState.Idle);
        }
    }

    void FixedUpdate()
    {
        if (bossState == StoneBossState.Move)
        {
            // Following pauses while the main camera is in close-follow mode.
            if (player != null && !GameManager.instance.m_mainCameraFollow.m_isCloseFollow) {
                Vector3 v3 = player.transform.position + offsetToPlayer;
                // y is pinned to posY, so the boss tracks the player only in x and z.
                v3.y = posY;
                transform.position = v3;
            }
        }
        else if (bossState == StoneBossState.Recovery)
        {
            // Moves back along its local forward axis at 3 units a second.
            transform.Translate(-Vector3.forward * 3 * Time.deltaTime);
            // Once it reaches the follow distance it snaps exactly onto it and resumes following.
            if (transform.position.z <= player.transform.position.z + offsetToPlayer.z)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y, player.transform.position.z + offsetToPlayer.z);
                bossState = StoneBossState.Move;
            }
        }
    }

    public override void SetReciveDamage(int damage)
    {
        // Hits after death are ignored, so the transformation starts only once.
        if (m_hp <= 0)
        {
            return;
        }
        base.SetReciveDamage(damage);
        if (m_hp <= 0)
        {
            //改变状态为无，移动状态设置无状态，固定位置不动
            bossState = StoneBossState.None;
            // The boss is left in the None state so neither follow branch in FixedUpdate moves it
            // during the transformation tween.
            SetGayBossTransform();

        }
    }

    //恢复普通状态
    public override void SetRecoveryNormalState()
    {
        base.SetRecoveryNormalState();
        // Turns from the entry angle set in OnEnable to the fighting angle.
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, angleY, transform.localEulerAngles.z);

        // Switches from the boss camera back to the main follow camera and unparents the main
        // camera.
        GameHelper.SetActiveSafely(BossCameraController.instance.gameObject, false);
        GameHelper.SetActiveSafely(GameManager.instance.m_mainCameraFollow.gameObject, true);
        GameManager.instance.m_mainCameraFollow.transform.SetParent(null);

        // The guide at index 8 is shown only on the first meeting; the flag is cleared before it
        // is shown.
        if (GameManager.instance.isFirstMeetGayBoss)
        {
            GameManager.instance.isFirstMeetGayBoss = false;
            GuideMgr.Instance.ShowGuideWithIndex(8);
        }
    }

    //从原始形态转化为Robot类型的Boss
    public void SetGayBossTransform()
    {
        if (FightUIPanelMgr.instance != null)
        {
            FightUIPanelMgr.instance.SetDisappearEveryPart();
        }
        //主要结合Gayrobot的具体信息进行相关参数替换
        GameManager.instance.isInGayBossTransformstate = true;
        
        esController.SetChangeState(BiontState.Idle);

        //1.生成gayRobot，设置初始信息，隐藏自己
        Vector3 gayRobotPos = player.transform.position + gayRobotOffsetToPlayer;
        // As in OnEnable, the height comes from oldPlayerPos rather than the player's current y.
        gayRobotPos.y = GameManager.instance.oldPlayerPos.y + gayRobotOffsetToPlayer.y;
        GameObject gayrobot = UIObjectPool.instance.GetObjectByName(gayRobot, null, true, false, gayRobotPos);
        GayRobotController grcontroller = gayrobot.GetComponent<GayRobotController>();
        // The robot is spawned with its animator off and zero scale, so it stays hidden and still
        // until the tween completes.
        gayrobot.GetComponentInChildren<Animator>().enabled = false;
        // Parenting to the player makes the robot travel with the player during the 2-second
        // tween.
        gayrobot.transform.SetParent(player.transform);
        gayrobot.transform.localScale = Vector3.zero;

        //2.移动Boss的位置，确保与机器人的身体重叠
        transform.SetParent(player.transform);
        // Moving to this local offset places the boss so its bone lines up with the robot's target
        // point.
        Vector3 v3 = targetTransformTran.localPosition - boneTran.localPosition;
        transform.DOLocalMove(v3, 2).OnComplete(() =>
        {
            // The boss type is switched only after the tween, so bullets enabled earlier still use
            // the GayBoss damage base.
            BossDataMgr.instance.currentBossType = BossType.GayRobot; //切换成机器人GayBoss

            GameManager.instance.currentBoss = gayrobot;
            gayrobot.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            gayrobot.GetComponentInChildren<Animator>().enabled = true;
            // SetInitInfo unparents the robot from the player, gives it fresh hp and damage, and
            // starts its Show state.
            grcontroller.SetInitInfo(gayRobotOffsetToPlayer, (GameManager.instance.oldPlayerPos.y + gayRobotOffsetToPlayer.y));
            GameHelper.SetActiveSafely(FightUIPanelMgr.instance.bossHpPanel, true);
            // The boss turns itself off last, after handing currentBoss to the robot.
            SetDestroySelf();
        });
    }

    public override void SetDestroySelf()
    {
        base.SetDestroySelf();
        // Turned off at once and destroyed 3 seconds later.
        GameHelper.SetActiveSafely(gameObject, false);
        GameManager.instance.SetDelayDestroyObj(gameObject, 3);
    }

    public void SetLaunchAttack2Effect()
    {
        // The effect spawns at the player's x and z, at the height of the current road's start
        // point, then shifted by attack2EffectOffset.
        GameObject go = UIObjectPool.instance.GetObjectByName(attack2Effect, null, true, false, new Vector3(player.transform.position.x, GroundManager.instance.m_preRoad.StartPoint.position.y, player.transform.position.z) + attack2EffectOffset);

        // Every child of the pooled object is switched on, whatever state it had.
        for (int i = 0; i < go.transform.childCount; i++)
        {
            GameHelper.SetActiveSafely(go.transform.GetChild(i).gameObject, true);
        }

        // The ice guide is shown once, 3 units above and 5 behind the boss, and the flag stops it
        // from showing again.
        if (GameManager.instance.isFirstMeetIceObtacle)
        {
            GameManager.instance.isFirstMeetIceObtacle = false;
            Object obj = Resources.Load(guideIcePath);
            GameObject guide = UIObjectPool.instance.GetObjectByName(obj as GameObject, null, true, false, transform.position + new Vector3(0, 3, -5));
            guide.transform.localScale = Vector3.one;
        }
    }

    public void SetShowAttackEffect()
    {
        GameHelper.SetActiveSafely(attackEffect, true);
    }

    public void SetDisappearAttackEffect()
    {
        GameHelper.SetActiveSafely(attackEffect, false);
    }
}
