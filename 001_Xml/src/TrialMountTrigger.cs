/*
 * A pickup that gives the player a trial mount. When the player hits it, it shows the trial mount
 * HP if the fight UI exists. It flags the mount as a trial with m_mountID, records whether an
 * equipped mount should be destroyed, and deactivates itself; other actors are ignored.
 */
using UnityEngine;

public class TrialMountTrigger : GameUnilt
{
    public int m_mountID;
    protected override void OnHitByActor(GameActor actor, Collider other)
    {
        if (actor.IsPlayer)
        {
            if (FightUIPanelMgr.instance != null)
            {
                FightUIPanelMgr.instance.SetTrialMountHp(m_mountID);
            }
            actor.m_flags.m_isTrialMount = true;
            actor.m_flags.m_isMountDestroy = actor.m_flags.m_isEquipMount;
            actor.m_flags.m_isMountHit = true;
            actor.m_flags.m_mountID = m_mountID;
            actor.m_testMountID = m_mountID;
            GameHelper.SetActiveSafely(gameObject, false);
        }
    }
}
