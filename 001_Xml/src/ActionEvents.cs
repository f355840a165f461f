/*
 * The events of the player's state machine, registered by PlayerStateMachine.InitEventMatrix.
 * Each one tests the flags and the physics that GameActor, PlayerControl, the pickups and the
 * scene items set (EvnMountRun and EvnMountWalkWall are in BuildingEvent.cs).
 */

#region 死亡与复活
public class EvnDead : BaseEvent
{
    public EvnDead() : base(EventTypeY.Dead) { }

    public override bool Check()
    {
        // Any hp at or below zero counts as dead, so overkill such as hp -3 still fires. EvnRelive
        // below tests the exact opposite, so at hp exactly 0 only this event holds.
        return m_flags.m_hp <= 0f;
    }
}

public class EvnRelive : BaseEvent
{
    public EvnRelive() : base(EventTypeY.Relive) { }

    public override bool Check()
    {
        // This is the exact complement of EvnDead, so any positive hp, even 0.1, is enough to
        // revive.
        return m_flags.m_hp > 0f;
    }
}
#endregion

#region 地面与空中
/// <summary>
/// 落在地面上（攻击已结束，且不在弹簧、绳子、气球、过平台或墙上）
/// </summary>
public class EvnOnFloor : BaseEvent
{
    public EvnOnFloor() : base(EventTypeY.OnFloor) { }

    public override bool Check()
    {
        // All three conditions must hold. While an attack runs, m_isAttackOver is false, so the
        // player cannot leave the attack state for the floor state until the skill timing or
        // SetStateEnd sets the flag.
        return m_physics.GetIsOnFloor() && m_flags.m_isAttackOver && !GetIsOnSpecialRoad();
    }
}

/// <summary>
/// 在空中下落（攻击已结束，且不在弹簧、绳子、气球、过平台或墙上）
/// </summary>
public class EvnOnAir : BaseEvent
{
    public EvnOnAir() : base(EventTypeY.OnAir) { }

    public override bool Check()
    {
        // Falling uses the same attack-over rule as the floor check. Being carried by a spring,
        // rope, balloon, cross plane or wall also blocks this event.
        return m_physics.GetIsFalling() && m_flags.m_isAttackOver && !GetIsOnSpecialRoad();
    }
}

public class EvnMountFall : BaseEvent
{
    public EvnMountFall() : base(EventTypeY.MountFall) { }

    public override bool Check()
    {
        // This test is the same as EvnOnAir's. The two differ only in the type they pass to the
        // base constructor.
        return m_physics.GetIsFalling() && m_flags.m_isAttackOver && !GetIsOnSpecialRoad();
    }
}

public class EvnIdle : BaseEvent
{
    public EvnIdle() : base(EventTypeY.Idle) { }

    /// <summary>
    /// 胜利后停下
    /// </summary>
    public override bool Check()
    {
        // Both must hold. A winner who is still moving keeps its current state until the speed
        // drops to zero or below.
        return m_flags.isWin && m_physics.m_moveSpeed <= 0f;
    }
}
#endregion

#region 跳跃
public class EvnJump : BaseEvent
{
    public EvnJump() : base(EventTypeY.Jump) { }

    public override bool Check()
    {
        // This fires only for the first jump. ActJump clears m_jumpNow and sets the count to 1,
        // which closes this check and opens EvnDJump.
        return m_flags.m_jumpNow && m_flags.m_jumpTimes == 0;
    }
}

public class EvnDJump : BaseEvent
{
    public EvnDJump() : base(EventTypeY.Djump) { }

    public override bool Check()
    {
        // The air jump needs a count from 1 up to m_maxJumpTimes - 1. With a maximum of 2, a count
        // of 1 passes; ActDJump raises it to 2, and 2 < 2 fails, so no third jump is possible. A
        // maximum of 1 or less never fires.
        return m_flags.m_jumpNow && m_flags.m_jumpTimes > 0 && m_flags.m_jumpTimes < m_flags.m_maxJumpTimes;
    }
}

public class EvnMountJump : BaseEvent
{
    public EvnMountJump() : base(EventTypeY.MountJump) { }

    public override bool Check()
    {
        // This is the mounted form of EvnJump and uses the same flags.
        return m_flags.m_jumpNow && m_flags.m_jumpTimes == 0;
    }
}

public class EvnMountDJump : BaseEvent
{
    public EvnMountDJump() : base(EventTypeY.MountDJump) { }

    public override bool Check()
    {
        // This is the mounted form of EvnDJump, with the same bounds on the jump count.
        return m_flags.m_jumpNow && m_flags.m_jumpTimes > 0 && m_flags.m_jumpTimes < m_flags.m_maxJumpTimes;
    }
}
#endregion

#region 攻击与受伤
public class EvnAttack : BaseEvent
{
    public EvnAttack() : base(EventTypeY.Attack) { }

    public override bool Check()
    {
        // m_isAttackHit is a one-shot request. ActAttack clears it on entry, so each request
        // starts at most one attack state.
        return m_flags.m_isAttackHit;
    }
}

public class EvnMountAttack : BaseEvent
{
    public EvnMountAttack() : base(EventTypeY.MountAttack) { }

    public override bool Check()
    {
        // ActOnMountAttack clears the same request flag when it begins.
        return m_flags.m_isAttackHit;
    }
}

public class EvnHurt : BaseEvent
{
    public EvnHurt() : base(EventTypeY.Hurt) { }

    public override bool Check()
    {
        // ActHurt clears m_isHurt when it begins, so one hit gives one hurt transition.
        return m_flags.m_isHurt;
    }
}
#endregion

#region 加速与传送
public class EvnAccelerateHit : BaseEvent
{
    public EvnAccelerateHit() : base(EventTypeY.Accelerate) { }

    public override bool Check()
    {
        // Both are needed. A request that arrives after the boost time has run out does not fire;
        // with time 0, EvnAccelerateEnd holds instead.
        return m_flags.m_isAccelerateHit && m_flags.m_accelerateTime > 0f;
    }
}

public class EvnMountAcc : BaseEvent
{
    public EvnMountAcc() : base(EventTypeY.MountAcc) { }

    public override bool Check()
    {
        // This is the mounted counterpart of the same accelerate test.
        return m_flags.m_isAccelerateHit && m_flags.m_accelerateTime > 0f;
    }
}

public class EvnAccelerateEnd : BaseEvent
{
    public EvnAccelerateEnd() : base(EventTypeY.AccelerateEnd) { }

    public override bool Check()
    {
        // This ignores the hit flag, so the boost ends as soon as the remaining time reaches zero
        // or below.
        return m_flags.m_accelerateTime <= 0f;
    }
}

public class EvnTransport : BaseEvent
{
    public EvnTransport() : base(EventTypeY.TransportShow) { }

    public override bool Check()
    {
        // ActTransportShow clears this flag on entry.
        return m_flags.isHitTransport;
    }
}
#endregion

#region 弹簧、墙、气球、过平台、绳子
public class EvnOnSpring : BaseEvent
{
    public EvnOnSpring() : base(EventTypeY.OnSpring) { }

    public override bool Check()
    {
        // Spring contact is also part of GetIsOnSpecialRoad, so while it holds, the floor and air
        // events cannot fire.
        return m_flags.m_isOnSpring;
    }
}

public class EvnMountOnSpring : BaseEvent
{
    public EvnMountOnSpring() : base(EventTypeY.MountOnSpring) { }

    public override bool Check()
    {
        return m_flags.m_isOnSpring;
    }
}

/// <summary>
/// 弹跳弹簧：游戏中没有场景物体发出这个信号（跳跃弹簧Spring.m_isJump也走OnSpring）
/// </summary>
public class EvnOnBounceSpring : BaseEvent
{
    public EvnOnBounceSpring() : base(EventTypeY.OnBounceSpring) { }

    public override bool Check()
    {
        // A constant false keeps the transition registered but never taken, so ActOnBounceSpring
        // cannot be entered through this event.
        return false;
    }
}

public class EvnMountOnBounceSpring : BaseEvent
{
    public EvnMountOnBounceSpring() : base(EventTypeY.MountOnBounceSpring) { }

    public override bool Check()
    {
        // This is the mounted counterpart and is likewise never true.
        return false;
    }
}

public class EvnOnWalkableWall : BaseEvent
{
    public EvnOnWalkableWall() : base(EventTypeY.OnWalkableWall) { }

    public override bool Check()
    {
        // While this flag is set, GetIsOnSpecialRoad also blocks the floor and air events.
        return m_flags.m_isOnWalkableWall;
    }
}

public class EvnOnBallon : BaseEvent
{
    public EvnOnBallon() : base(EventTypeY.OnBallon) { }

    public override bool Check()
    {
        // The balloon flag is read directly; nothing here clears it.
        return m_flags.m_isOnBallon;
    }
}

public class EvnMountOnBalloon : BaseEvent
{
    public EvnMountOnBalloon() : base(EventTypeY.MountOnBallon) { }

    public override bool Check()
    {
        return m_flags.m_isOnBallon;
    }
}

public class EvnOnCrossPlane : BaseEvent
{
    public EvnOnCrossPlane() : base(EventTypeY.OnCrossPlane) { }

    public override bool Check()
    {
        // The cross-plane flag both fires this event and blocks the floor and air events.
        return m_flags.m_isOnCrossPlane;
    }
}

public class EvnMountOnCrossPlane : BaseEvent
{
    public EvnMountOnCrossPlane() : base(EventTypeY.MountOnCrossPlane) { }

    public override bool Check()
    {
        return m_flags.m_isOnCrossPlane;
    }
}

public class EvnOnRope : BaseEvent
{
    public EvnOnRope() : base(EventTypeY.OnRope) { }

    public override bool Check()
    {
        // ActOnRope.SetStateEnd clears this flag when the player leaves the rope, which ends this
        // condition.
        return m_flags.m_isOnRope;
    }
}

public class EvnMountOnRope : BaseEvent
{
    public EvnMountOnRope() : base(EventTypeY.MountOnRope) { }

    public override bool Check()
    {
        return m_flags.m_isOnRope;
    }
}
#endregion

#region 坐骑
public class EvnMountGet : BaseEvent
{
    public EvnMountGet() : base(EventTypeY.MountGet) { }

    public override bool Check()
    {
        // ActOnMountReady clears m_isMountHit on entry, so one pickup equips the mount once.
        return m_flags.m_isMountHit;
    }
}

public class EvnMountDestroy : BaseEvent
{
    public EvnMountDestroy() : base(EventTypeY.MountDestroy) { }

    public override bool Check()
    {
        // BaseMount.MountDamage sets this flag when the mount's HP drops to zero or below.
        return m_flags.m_isMountDestroy;
    }
}
#endregion
