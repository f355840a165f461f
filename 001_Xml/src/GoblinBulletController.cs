/*
 * Projectile thrown by the goblin: when it collides with an object on the Player layer, it deals
 * its damage to that GameActor as a hurt and deactivates itself.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class GoblinBulletController : MonoBehaviour
{
    public AudioClip m_coinAudio;
    public GameObject baoZhaEffect;
    public float damage = 10;

    private void Start()
    {
    }

    private void OnCollisionEnter(Collision other)
    {
        //碰到玩家
        if (other.gameObject.layer == LayerMask.NameToLayer(Layers.Player))
        {
            other.gameObject.GetComponent<GameActor>().OnHurt(damage, true);
            GameHelper.SetActiveSafely(gameObject, false);
        }
    }    
}
