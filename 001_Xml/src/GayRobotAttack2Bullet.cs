/*
 * Trigger hit area for the GayRobot's second attack that hurts the player on contact.
 */
using UnityEngine;

public class GayRobotAttack2Bullet : MonoBehaviour
{
    public float damage = 10;

    private void OnEnable()
    {
        // Damage is recomputed on every enable: the base value plus the current boss's m_damage.
        damage = (int)ObtacleBaseDamage.GayRobotFireLightBase + GameManager.instance.currentBoss.GetComponent<BaseBossController>().m_damage;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            // The bullet stays active after a hit, so the player is hurt again on each new entry.
            other.GetComponent<PlayerControl>().OnHurt(damage, true);
        }
    }
}
