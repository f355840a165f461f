/*
 * Scene hazard that, once triggered, slides along any enabled axes. It hurts the player on contact
 * unless the player is in ultra mode, in dragon acceleration or mounted.
 */
using UnityEngine;
using DG.Tweening;
/// <summary>
/// 雷电球的控制类
/// </summary>
public class LightningBallController : BaseSceneItem
{
    public float damamge = 0.0f;

    public bool isOffsetX = false;
    public bool isOffsetY = false;
    public bool isOffsetZ = false;

    public float offsetX = 0;
    public float offsetY = 0;
    public float offsetZ = 0;
    public float moveTime = 0.3f;

    public override void SetTriggerEnter()
    {
        base.SetTriggerEnter();

        // Each enabled axis gets its own tween, so all of them run together over moveTime. Each
        // target is relative to the position at trigger time.
        if (isOffsetZ)
        {
            transform.DOMoveZ(transform.position.z + offsetZ, moveTime);
        }
        if (isOffsetY)
        {
            transform.DOMoveY(transform.position.y + offsetY, moveTime);
        }
        if (isOffsetX)
        {
            transform.DOMoveX(transform.position.x + offsetX, moveTime);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            PlayerControl playercontrol = other.GetComponent<PlayerControl>();
            if (playercontrol.m_flags.m_isUltraMode || playercontrol.m_flags.isDragonAcceState || playercontrol.m_flags.m_isEquipMount)
                return;
            // Damage is 20 times the obstacle difficulty, truncated to an int: difficulty 1.26
            // gives 25.
            other.gameObject.GetComponent<GameActor>().OnHurt((int)(20 * UImgr.instance.obtacleDifficulty), true);
        }
    }
}
