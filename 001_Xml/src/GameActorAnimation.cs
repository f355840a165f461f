/*
 * Base of PlayerAnimation. The actions of the state machine call one method for each animation;
 * the subclass writes the Animator parameters of the hero and the mount.
 */
using UnityEngine;

public abstract class GameActorAnimation : MonoBehaviour
{
    [HideInInspector]
    public GameActorFlags m_flags;

    /// <summary>
    /// 视角状态（Animator的LookI）
    /// </summary>
    [HideInInspector]
    public int m_lookState;

    public virtual void Initialize(GameActor actor)
    {
        m_flags = actor.m_flags;
    }

    public abstract void UpdateAnimation();

    public abstract void AccelerateAnim();
    public abstract void Jump();
    public abstract void DoubleJump();
    public abstract void Run();
    public abstract void OnRope();
    public abstract void Fall();
    public abstract void EndFall();
    public abstract void OnSpring();
    public abstract void WalkOnWall();
    public abstract void AttackAnim();
    public abstract void MountReady();
    public abstract void ShootAnim();
    public abstract void OnMountAttack();
    public abstract void Dead();
    public abstract void Idle();
    public abstract void Hurt();
    public abstract void TransportShow();
}
