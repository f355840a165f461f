/*
 * Base of the bosses (GayBoss, GayRobot). Start takes hp and damage from BossDataMgr for the
 * current boss and links and initialises the state controller. bossState tells the subclasses how
 * to move: Move follows the player, Recovery comes back into place, None stands still.
 * SetReciveDamage takes hp off and refreshes the boss HP bar; SetRecoveryNormalState ends the
 * boss entrance by sending the boss back into place.
 */
using UnityEngine;

public class BaseBossController : EnemyActor
{
    public float m_hp;
    public float m_damage;
    [HideInInspector]
    public StoneBossState bossState;
    /// <summary>
    /// Set once by the death state when the death animation has ended.
    /// </summary>
    [HideInInspector]
    public bool isDeathStateOver;

    /// <summary>
    /// A property, because subclasses read it in OnEnable, before Start.
    /// </summary>
    public GameActor player
    {
        get
        {
            return GameManager.instance.Player;
        }
    }

    public virtual void OnEnable()
    {

    }

    public override void Start()
    {
        base.Start();
        m_hp = BossDataMgr.instance.GetBossMaxHp();
        m_damage = BossDataMgr.instance.GetBossDamage();
        if (GetComponent<BiontStateController>() != null)
        {
            this.esController = GetComponent<BiontStateController>();
            esController.SetInit();
        }
    }

    public virtual void SetReciveDamage(int damage)
    {
        // Overkill leaves 0, so the HP bar never shows a negative value.
        m_hp = Mathf.Max(m_hp - damage, 0);
        if (BossHpController.instance != null)
        {
            BossHpController.instance.SetRefreshBossHp(m_hp);
        }
    }

    //恢复普通状态：回到与玩家的固定位置，之后跟随玩家移动
    public virtual void SetRecoveryNormalState()
    {
        bossState = StoneBossState.Recovery;
    }

    public virtual void SetDestroySelf()
    {

    }
}
