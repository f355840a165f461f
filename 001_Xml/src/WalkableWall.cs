/*
 * Lets the player run on a wall. On hit it records the actor; if the player or its
 * m_walkableWallPoint is at or above m_bottom's height, it lifts the player to at least that
 * height and sets m_isOnWalkableWall. If neither is high enough yet, Update keeps checking until
 * the wall point rises to the bottom. OnTriggerExit clears all this state.
 */
using UnityEngine;
using DG.Tweening;

public class WalkableWall : GameUnilt
{
    public Transform m_bottom;
    private bool m_isHitWall;
    private bool m_isOnTheWall;
    private GameActor m_target;

    void OnTriggerExit(Collider other)
    {
        if (!GameManager.GetIsPlayer(other))
        {
            return;
        }
        // Clears the flag on GameManager's player and resets both local flags, so the next hit
        // starts over.
        GameManager.instance.Player.m_flags.m_isOnWalkableWall = false;
        m_isHitWall = false;
        m_isOnTheWall = false;
    }
    protected override void OnHitByActor(GameActor actor, Collider other)
    {
        if (actor is PlayerControl)
        {
            // Counts toward the run-on-wall achievement on every hit, even when the player then
            // fails to attach.
            GameManager.instance.AddAchievemetnNum(AchievementType.RunOnTheWall, 1);
            m_target = actor;
            m_isHitWall = true;
            Vector3 pPos = m_target.transform.position;
            // The player is too low only when both its position and its wall point are below
            // m_bottom. In that case m_isHitWall stays set so Update can finish the attach later.
            if (pPos.y < m_bottom.position.y)
            {
                if (GameManager.instance.Player.m_walkableWallPoint.position.y < m_bottom.position.y)
                {
                    return;
                }
            }

            pPos = m_target.transform.position;
            if (pPos.y < m_bottom.position.y)
            {
                // Raises the player to the bottom height, keeping x and z.
                GameManager.instance.Player.transform.position = new Vector3(pPos.x, m_bottom.position.y, pPos.z);
            }
            m_isOnTheWall = true;
            actor.m_flags.m_isOnWalkableWall = true;
        }
    }
    void Update()
    {
        if (m_isHitWall && !m_isOnTheWall)
        {
            // Attaches once the wall point reaches the bottom, applying the same height clamp as
            // OnHitByActor.
            if (m_target.m_walkableWallPoint.position.y >= m_bottom.position.y)
            {
                if (m_target.transform.position.y < m_bottom.position.y)
                {
                    m_target.transform.position = new Vector3(m_target.transform.position.x, m_bottom.position.y, m_target.transform.position.z);
                }
                m_isOnTheWall = true;
                m_target.m_flags.m_isOnWalkableWall = true;
            }
        }
    }
}
