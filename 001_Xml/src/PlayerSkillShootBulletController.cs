/*
 * 添加玩家技能实例化出来的Object移动
 */
using UnityEngine;
/// <summary>
/// Boss-only projectile: each physics step it moves along world -Z at moveSpeed. When it enters a
/// Boss-layer trigger it damages that boss once, takes hitEffect from the pool slightly offset from
/// its own position, then deactivates itself.
/// </summary>
public class PlayerSkillShootBulletController : MonoBehaviour
{

    public GameObject hitEffect;
    public float moveSpeed = 5.0f;
    public float damageRate = 1.5f;

    private void FixedUpdate()
    {
        this.transform.Translate(-Vector3.forward * moveSpeed * Time.deltaTime, Space.World);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Boss"))
        {
            int weaponDamageMultiplier = 1;
            if (WeaponDataMgr.instance.GetWeaponIsFullLevel(GameManager.instance.Player.m_testRoleID))
            {
                weaponDamageMultiplier = 2;
            }
            // Damage is damageRate × hero damage, doubled when the weapon is at full level, then
            // truncated to an int; for example 1.5 × 40 × 2 = 120.
            other.GetComponent<BaseBossController>().SetReciveDamage((int)(damageRate *
                (PlayerDataMgr.instance.GetPlayerDamage(GameManager.instance.Player.m_testRoleID) *
                weaponDamageMultiplier)));
            UIObjectPool.instance.GetObjectByName(hitEffect, null, true, false, transform.position + new Vector3(1f, 0, 2), true);
            GameHelper.SetActiveSafely(this.gameObject, false);
        }
    }
}
