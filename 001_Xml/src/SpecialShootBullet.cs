/*
 * Bullet that moves along its own local -Z, since Translate defaults to self space, and deals a
 * fixed damage to each Boss-layer trigger it enters.
 */
using UnityEngine;
public class SpecialShootBullet : MonoBehaviour
{
    public float moveSpeed = 5.0f;
    public int damage = 10;

    private void FixedUpdate()
    {
        this.transform.Translate(-Vector3.forward * moveSpeed * Time.deltaTime);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Boss"))
        {
            other.GetComponent<BaseBossController>().SetReciveDamage(damage);
        }
    }
}
