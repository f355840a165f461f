/*
 * A trial character that the Animator puts into Idle on each enable. When the player touches it,
 * it passes m_roleID to PlayerControl.TrialRoleHit and destroys itself.
 */
using UnityEngine;

public class TrialRole : GameUnilt
{
    public int m_roleID = 1;
    public Animator m_anim;
    void OnEnable()
    {
        // Falls back to the Animator on this object when none is assigned.
        if (m_anim == null)
        {
            m_anim = GetComponent<Animator>();
        }
        m_anim.SetInteger(PlayerAnimatorString.StateI, (int)AnimationType.Idle);
    }
    protected override void OnHitByActor(GameActor actor, Collider other)
    {
        if (actor.IsPlayer)
        {
			PlayerControl pControl = (PlayerControl) actor;
			pControl.TrialRoleHit (m_roleID);
			Destroy(gameObject);
        }
    }
}
