/*
 * Ice bullet that the player can destroy. Its damage depends on whether the boss is still in
 * GayBoss form or already the GayRobot.
 */
using UnityEngine;
using DG.Tweening;

public class GayRobotAttackBullet : NormalEnemyController
{
    public GameObject deathEffect;

    public float damage = 10;

    private void OnEnable()
    {
        if (BossDataMgr.instance.currentBossType == BossType.GayBoss)
        {
            // The boss type changes only when the transformation finishes, so GayBoss values apply
            // until then.
            damage = (int)ObtacleBaseDamage.GayBossIceBase + GameManager.instance.currentBoss.GetComponent<BaseBossController>().m_damage;
        }
        else
        {
            damage = (int)ObtacleBaseDamage.GayRobotIceBase + GameManager.instance.currentBoss.GetComponent<BaseBossController>().m_damage;
        }
    }

    /// <summary>
    /// Any hit destroys the bullet whatever the damage: base.OnHit is not called, so hp is never
    /// checked.
    /// </summary>
    public override void OnHit(float damage, bool isSkillHit)
    {
        UIObjectPool.instance.GetObjectByName(deathEffect, null, true, false, transform.position);
        GameHelper.SetActiveSafely(gameObject, false);
    }

    public override void OnTriggerEnter(Collider other)
    {
        base.OnTriggerEnter(other);
    }
}
