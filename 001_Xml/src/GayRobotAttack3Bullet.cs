/*
 * Disk bullet for the GayRobot's third attack: it flies straight along its own forward axis and
 * disappears after hurting the player.
 */
using UnityEngine;

public class GayRobotAttack3Bullet : MonoBehaviour
{

    public float moveSpeed = 10;
    public float damage = 10;

    private void OnEnable()
    {
        // The damage is the disk's base value plus the current boss's m_damage, read each time the
        // bullet is enabled.
        damage = (int)ObtacleBaseDamage.GayRobotDiskBase + GameManager.instance.currentBoss.GetComponent<BaseBossController>().m_damage;
    }

    void FixedUpdate()
    {
        // The direction comes from the LookAt done at launch, since movement is in local space.
        transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime, Space.Self);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Player"))
        {            
            other.GetComponent<PlayerControl>().OnHurt(damage, true);

            // The bullet is turned off after a hit, so it can hurt the player only once.
            GameHelper.SetActiveSafely(gameObject, false);
        }
    }
}
