/*
 * 玩家技能实例化出来的Object的移动脚本
 */
using UnityEngine;

/// <summary>
/// Moves the object along world +Z at moveSpeed units per second, once each physics step.
/// </summary>
public class ShotGunBullet : MonoBehaviour
{
    public float moveSpeed = 25.0f;

    private void FixedUpdate()
    {
        this.transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime, Space.World);
    }
}
