/*
 * Brings the player onto a platform's top surface. OnHitByActor records the player, and Update
 * compares its height with m_top, setting the player's m_isOnCrossPlane flag once it stands on
 * top. OnTriggerExit clears that flag and both state bools when the recorded player leaves.
 */
using UnityEngine;

public class CrossPlane : GameUnilt
{
    public Transform m_top;

    private Transform m_target;

    /// <summary>
    /// 是否要踩到过平台上面
    /// </summary>
    private bool m_isOnPlat;

    /// <summary>
    /// 是否要到达过平台上面
    /// </summary>
    private bool m_isAbovePlat;

    private void OnTriggerExit(Collider other)
    {
        if (other.transform == m_target)
        {
            GameManager.instance.Player.m_flags.m_isOnCrossPlane = false;
            m_isOnPlat = false;
            m_isAbovePlat = false;
            m_target = null;
        }
    }

    private void Update()
    {
        if (m_target == null)
            return;
        if (m_isOnPlat)
            return;

        // Up to 0.2 above the top counts as standing on it. Higher only records that the player
        // has been above: with the top at y 2, a player at 2.5 is above but not on it.
        if (m_target.position.y >= m_top.position.y)
        {
            m_isAbovePlat = true;
            if (m_target.position.y - m_top.position.y <= 0.2f)
            {
                m_isOnPlat = true;
                GameManager.instance.Player.m_flags.m_isOnCrossPlane = true;
            }
        }
        else if (m_isAbovePlat)
        {
            // Having been above and now being below the top means the player is dropping through,
            // so it is snapped up to the top height: at 1.9 with the top at 2, it goes to 2.
            m_target.position = new Vector3(m_target.position.x, m_top.position.y, m_target.position.z);
            m_isOnPlat = true;
            GameManager.instance.Player.m_flags.m_isOnCrossPlane = true;
        }
    }

    protected override void OnHitByActor(GameActor actor, Collider other)
    {
        if (actor.IsPlayer)
        {
            m_target = actor.transform;
        }

    }
}
