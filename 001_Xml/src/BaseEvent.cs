/*
 * A condition of the player's state machine. Each transition registered in PlayerStateMachine
 * owns one event; GameActorStateMachine gives it the actor's flags and physics when it is
 * registered, and takes the transition when Check returns true.
 */
public abstract class BaseEvent
{
    public GameActorFlags m_flags;
    public GameActorPhysics m_physics;

    public BaseEvent(EventTypeY type)
    {
    }

    public abstract bool Check();

    /// <summary>
    /// 在弹簧、绳子、气球、过平台或墙上（这些东西托着或带着角色）
    /// </summary>
    protected bool GetIsOnSpecialRoad()
    {
        return m_flags.m_isOnSpring || m_flags.m_isOnRope || m_flags.m_isOnBallon || m_flags.m_isOnCrossPlane || m_flags.m_isOnWalkableWall;
    }
}
