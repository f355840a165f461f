/*
 * Event conditions for mounted movement: each class passes an event type to BaseEvent and
 * overrides Check, which reads shared flags and physics to decide whether the event applies.
 */
using UnityEngine;


public class EvnMountRun : BaseEvent
{
    public EvnMountRun() : base(EventTypeY.MountRun)
    {

    }
    public override bool Check()
    {
        return m_flags.m_isEquipMount && m_physics.GetIsOnFloor() && (m_flags.m_accelerateTime <= 0f && m_flags.m_isMountShowOver && m_flags.m_isAttackOver);
    }
}

public class EvnMountWalkWall : BaseEvent
{
    public EvnMountWalkWall() : base(EventTypeY.MountDJump)
    {

    }
    
    public override bool Check()
    {
        return m_flags.m_isOnWalkableWall;
    }
}
