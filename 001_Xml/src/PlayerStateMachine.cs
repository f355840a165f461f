/*
 * Builds the player's state machine by registering a fixed set of action objects and a table of
 * event-driven transitions between ActionType states. InitActions hands every action the machine's
 * m_actor, and InitEventMatrix wires which event classes move the player from one state to
 * another. The table splits into an on-foot group and a mounted group. The two groups meet only
 * through MotoReady, MountEnd and the MountRun-to-Idle row. Jump forces an immediate event check,
 * while Attack only reports true.
 */
using UnityEngine;

/// <summary>
/// Player-specific rules on top of GameActorStateMachine: which actions exist and which events may
/// move between them; the checking and switching itself lives in the base class.
/// </summary>
public class PlayerStateMachine : GameActorStateMachine
{
    /// <summary>
    /// Empty body; all setup of actions and transitions is left to the two overrides below.
    /// </summary>
    public PlayerStateMachine():base()
    { 
    }

    /// <summary>
    /// Registers 31 actions in three groups: on-foot movement (TransportShow through OnRope),
    /// mounted movement (MountReady through MountEnd), and shared states (Attack, Dead, Relive,
    /// Idle, Hurt). Each action is constructed with the current m_actor, so that field must already
    /// be assigned when this runs or every action receives whatever value it holds then.
    /// </summary>
    protected override void InitActions()
    {
        this.AddAction(new ActTransportShow(this.m_actor));
        this.AddAction(new ActRun(this.m_actor));
        this.AddAction(new ActJump(this.m_actor));
        this.AddAction(new ActDJump(this.m_actor));
        this.AddAction(new ActFall(this.m_actor));
        this.AddAction(new ActAccelerate(this.m_actor));
        this.AddAction(new ActOnSpring(this.m_actor));
        this.AddAction(new ActOnWalkableWall(this.m_actor));
        this.AddAction(new ActOnBallon(this.m_actor));
        this.AddAction(new ActOnBounceSpring(this.m_actor));
        this.AddAction(new ActOnCrossPlane(this.m_actor));
        this.AddAction(new ActOnRope(this.m_actor));

        this.AddAction(new ActOnMountReady(this.m_actor));
        this.AddAction(new ActOnMountRun(this.m_actor));
        this.AddAction(new ActOnMountJump(this.m_actor));
        this.AddAction(new ActOnMountDJump(this.m_actor));
        this.AddAction(new ActOnMountFall(this.m_actor));
        this.AddAction(new ActOnMountWalkWall(this.m_actor));
        this.AddAction(new ActOnMountAcc(this.m_actor));
        this.AddAction(new ActOnMountOnSpring(this.m_actor));
        this.AddAction(new ActOnMountOnBalloon(this.m_actor));
        this.AddAction(new ActOnMountOnBounceSpring(this.m_actor));
        this.AddAction(new ActOnMountOnCrossPlane(this.m_actor));
        this.AddAction(new ActOnMountOnRope(this.m_actor));
        this.AddAction(new ActOnMountAttack(this.m_actor));
        this.AddAction(new ActOnMountEnd(this.m_actor));

        this.AddAction(new ActAttack(this.m_actor));
        this.AddAction(new ActDead(this.m_actor));
        this.AddAction(new ActRelive(this.m_actor));
        this.AddAction(new ActIdle(this.m_actor));
        this.AddAction(new ActHurt(this.m_actor));
    }

    /// <summary>
    /// Each row reads as from-state, to-state, event. Within any one from-state, every event class
    /// appears at most once, so a given event never has two competing targets from the same state.
    /// Removing a row makes that event have no entry for that state; adding one to a new target
    /// should keep this one-event-per-source pattern.
    /// </summary>
    protected override void InitEventMatrix()
    {
        // Registered from every state rather than row by row, so EvnDead has an entry wherever the
        // player is. The array passed here names only Dead.
        this.AddEventTransitionFromAllStates(ActionType.Dead, new EvnDead(), new ActionType[] { ActionType.Dead });

        // Dead's only outgoing row is Relive on EvnRelive. Relive then branches on where the
        // player ends up: floor to Run, air to Fall, spring to OnSpring.
        this.AddEventTransition(ActionType.Dead, ActionType.Relive, new EvnRelive());

        this.AddEventTransition(ActionType.Relive, ActionType.Run, new EvnOnFloor());
        this.AddEventTransition(ActionType.Relive, ActionType.Fall, new EvnOnAir());
        this.AddEventTransition(ActionType.Relive, ActionType.OnSpring, new EvnOnSpring());

        // TransportShow leaves only on landing, being hurt or attacking. It is entered from Run or
        // Attack through EvnTransport.
        this.AddEventTransition(ActionType.TransportShow, ActionType.Run, new EvnOnFloor());
        this.AddEventTransition(ActionType.TransportShow, ActionType.Hurt, new EvnHurt());
        this.AddEventTransition(ActionType.TransportShow, ActionType.Attack, new EvnAttack());

        // Run is the main on-foot hub with 13 rows. It is one of the two on-foot states, with
        // Attack, that can start transport (EvnTransport) or mounting (EvnMountGet to MotoReady).
        this.AddEventTransition(ActionType.Run, ActionType.TransportShow, new EvnTransport());
        this.AddEventTransition(ActionType.Run, ActionType.MotoReady, new EvnMountGet());
        // Idle is reached from Run here and from MountRun below, using the same EvnIdle class in
        // both places.
        this.AddEventTransition(ActionType.Run, ActionType.Idle, new EvnIdle());
        this.AddEventTransition(ActionType.Run, ActionType.Jump, new EvnJump());
        this.AddEventTransition(ActionType.Run, ActionType.Accelerate, new EvnAccelerateHit());
        this.AddEventTransition(ActionType.Run, ActionType.OnWalkableWall, new EvnOnWalkableWall());
        this.AddEventTransition(ActionType.Run, ActionType.OnBalloon, new EvnOnBallon());
        this.AddEventTransition(ActionType.Run, ActionType.OnBounceSpring, new EvnOnBounceSpring());
        this.AddEventTransition(ActionType.Run, ActionType.OnCrossPlane, new EvnOnCrossPlane());
        this.AddEventTransition(ActionType.Run, ActionType.OnSpring, new EvnOnSpring());
        this.AddEventTransition(ActionType.Run, ActionType.OnRope, new EvnOnRope());
        this.AddEventTransition(ActionType.Run, ActionType.Attack, new EvnAttack());
        this.AddEventTransition(ActionType.Run, ActionType.Hurt,new EvnHurt());

        // Hurt is entered only from TransportShow and Run. It can go straight to Jump or DJump,
        // and has no EvnOnAir row.
        this.AddEventTransition(ActionType.Hurt, ActionType.Accelerate, new EvnAccelerateHit());
        this.AddEventTransition(ActionType.Hurt, ActionType.Run, new EvnOnFloor());
        this.AddEventTransition(ActionType.Hurt, ActionType.Jump, new EvnJump());
        this.AddEventTransition(ActionType.Hurt, ActionType.DJump, new EvnDJump());
        this.AddEventTransition(ActionType.Hurt, ActionType.Attack, new EvnAttack());
        this.AddEventTransition(ActionType.Hurt, ActionType.OnSpring, new EvnOnSpring());
        this.AddEventTransition(ActionType.Hurt, ActionType.OnBounceSpring, new EvnOnBounceSpring());
        this.AddEventTransition(ActionType.Hurt, ActionType.OnWalkableWall, new EvnOnWalkableWall());


        // Attack can reach both Jump and DJump, as well as transport and mounting.
        this.AddEventTransition(ActionType.Attack, ActionType.TransportShow, new EvnTransport());
        this.AddEventTransition(ActionType.Attack, ActionType.Accelerate, new EvnAccelerateHit());
        this.AddEventTransition(ActionType.Attack, ActionType.MotoReady, new EvnMountGet());
        this.AddEventTransition(ActionType.Attack, ActionType.Run, new EvnOnFloor());
        this.AddEventTransition(ActionType.Attack, ActionType.Fall, new EvnOnAir());
        this.AddEventTransition(ActionType.Attack, ActionType.Jump, new EvnJump());
        this.AddEventTransition(ActionType.Attack, ActionType.DJump, new EvnDJump());
        this.AddEventTransition(ActionType.Attack, ActionType.OnSpring, new EvnOnSpring());
        this.AddEventTransition(ActionType.Attack, ActionType.OnWalkableWall, new EvnOnWalkableWall());


        // Fall has the widest set of on-foot targets after Run, including Rope, CrossPlane and
        // Balloon. It can also go to both Jump and DJump.
        this.AddEventTransition(ActionType.Fall, ActionType.Accelerate, new EvnAccelerateHit());
        this.AddEventTransition(ActionType.Fall, ActionType.Jump, new EvnJump());
        this.AddEventTransition(ActionType.Fall, ActionType.DJump, new EvnDJump());
        this.AddEventTransition(ActionType.Fall, ActionType.Run, new EvnOnFloor());
        this.AddEventTransition(ActionType.Fall, ActionType.Attack, new EvnAttack());
        this.AddEventTransition(ActionType.Fall, ActionType.OnWalkableWall, new EvnOnWalkableWall());
        this.AddEventTransition(ActionType.Fall, ActionType.OnSpring, new EvnOnSpring());
        this.AddEventTransition(ActionType.Fall, ActionType.OnBounceSpring, new EvnOnBounceSpring());
        this.AddEventTransition(ActionType.Fall, ActionType.OnCrossPlane, new EvnOnCrossPlane());
        this.AddEventTransition(ActionType.Fall, ActionType.OnRope, new EvnOnRope());
        this.AddEventTransition(ActionType.Fall, ActionType.OnBalloon, new EvnOnBallon());

        // The self-row means a further EvnAccelerateHit while already accelerating has a matching
        // entry instead of none.
        this.AddEventTransition(ActionType.Accelerate, ActionType.Accelerate, new EvnAccelerateHit());
        // Accelerate returns to Run only on EvnAccelerateEnd. It has no EvnOnFloor row, so landing
        // alone does not leave this state.
        this.AddEventTransition(ActionType.Accelerate, ActionType.Run, new EvnAccelerateEnd());
        this.AddEventTransition(ActionType.Accelerate, ActionType.Fall, new EvnOnAir());
        this.AddEventTransition(ActionType.Accelerate, ActionType.OnSpring, new EvnOnSpring());
        this.AddEventTransition(ActionType.Accelerate, ActionType.OnWalkableWall, new EvnOnWalkableWall());
        this.AddEventTransition(ActionType.Accelerate, ActionType.OnRope, new EvnOnRope());
        this.AddEventTransition(ActionType.Accelerate, ActionType.OnBalloon, new EvnOnBallon());

        // Double jump is never reached straight from Run. Trace: Run goes to Jump on EvnJump, then
        // Jump goes to DJump on EvnDJump.
        this.AddEventTransition(ActionType.Jump, ActionType.Accelerate, new EvnAccelerateHit());
        this.AddEventTransition(ActionType.Jump, ActionType.DJump, new EvnDJump());
        this.AddEventTransition(ActionType.Jump, ActionType.Fall, new EvnOnAir());
        this.AddEventTransition(ActionType.Jump, ActionType.Run, new EvnOnFloor());
        this.AddEventTransition(ActionType.Jump, ActionType.OnSpring, new EvnOnSpring());
        this.AddEventTransition(ActionType.Jump, ActionType.OnWalkableWall, new EvnOnWalkableWall());
        this.AddEventTransition(ActionType.Jump, ActionType.OnBalloon, new EvnOnBallon());
        this.AddEventTransition(ActionType.Jump, ActionType.OnBounceSpring, new EvnOnBounceSpring());
        this.AddEventTransition(ActionType.Jump, ActionType.OnCrossPlane, new EvnOnCrossPlane());
        this.AddEventTransition(ActionType.Jump, ActionType.OnRope, new EvnOnRope());
        this.AddEventTransition(ActionType.Jump, ActionType.Attack, new EvnAttack());

        // DJump has no Jump or DJump row. After Run, Jump, DJump, another jump event has no entry
        // until a landing, spring, wall or similar row moves the player on.
        this.AddEventTransition(ActionType.DJump, ActionType.Run, new EvnOnFloor());
        this.AddEventTransition(ActionType.DJump, ActionType.OnSpring, new EvnOnSpring());
        this.AddEventTransition(ActionType.DJump, ActionType.Accelerate, new EvnAccelerateHit());
        this.AddEventTransition(ActionType.DJump, ActionType.OnWalkableWall, new EvnOnWalkableWall());
        this.AddEventTransition(ActionType.DJump, ActionType.OnBalloon, new EvnOnBallon());
        this.AddEventTransition(ActionType.DJump, ActionType.OnBounceSpring, new EvnOnBounceSpring());
        this.AddEventTransition(ActionType.DJump, ActionType.OnCrossPlane, new EvnOnCrossPlane());
        this.AddEventTransition(ActionType.DJump, ActionType.Fall, new EvnOnAir());
        this.AddEventTransition(ActionType.DJump, ActionType.Attack, new EvnAttack());

        // A spring is left only by landing or going airborne.
        this.AddEventTransition(ActionType.OnSpring, ActionType.Run, new EvnOnFloor());
        this.AddEventTransition(ActionType.OnSpring, ActionType.Fall, new EvnOnAir());

        // The walkable wall can hand off to a spring but not to any jump state.
        this.AddEventTransition(ActionType.OnWalkableWall, ActionType.Fall, new EvnOnAir());
        this.AddEventTransition(ActionType.OnWalkableWall, ActionType.Run, new EvnOnFloor());
        this.AddEventTransition(ActionType.OnWalkableWall, ActionType.OnSpring, new EvnOnSpring());

        // The balloon is left only by landing or going airborne.
        this.AddEventTransition(ActionType.OnBalloon, ActionType.Fall, new EvnOnAir());
        this.AddEventTransition(ActionType.OnBalloon, ActionType.Run, new EvnOnFloor());

        // The bounce spring allows jump, attack and acceleration. It does not allow DJump.
        this.AddEventTransition(ActionType.OnBounceSpring, ActionType.Accelerate, new EvnAccelerateHit());
        this.AddEventTransition(ActionType.OnBounceSpring, ActionType.Jump, new EvnJump());
        this.AddEventTransition(ActionType.OnBounceSpring, ActionType.Run, new EvnOnFloor());
        this.AddEventTransition(ActionType.OnBounceSpring, ActionType.Fall, new EvnOnAir());
        this.AddEventTransition(ActionType.OnBounceSpring, ActionType.Attack, new EvnAttack());

        // The cross plane has no EvnOnFloor row. It is left by jumping, falling, or touching a
        // rope or spring.
        this.AddEventTransition(ActionType.OnCrossPlane, ActionType.Jump, new EvnJump());
        this.AddEventTransition(ActionType.OnCrossPlane, ActionType.DJump, new EvnDJump());
        this.AddEventTransition(ActionType.OnCrossPlane, ActionType.Fall, new EvnOnAir());
        this.AddEventTransition(ActionType.OnCrossPlane, ActionType.OnRope, new EvnOnRope());
        this.AddEventTransition(ActionType.OnCrossPlane, ActionType.OnSpring, new EvnOnSpring());

        // A rope is left only by Jump or Fall.
        this.AddEventTransition(ActionType.OnRope, ActionType.Jump, new EvnJump());
        this.AddEventTransition(ActionType.OnRope, ActionType.Fall, new EvnOnAir());

        // MotoReady is the mounted group's entry point. It is reached from Run, Attack or MountEnd
        // on EvnMountGet, and can fall straight through to MountEnd on EvnMountDestroy.
        this.AddEventTransition(ActionType.MotoReady, ActionType.MountEnd, new EvnMountDestroy());
        this.AddEventTransition(ActionType.MotoReady, ActionType.MountAcc, new EvnMountAcc());
        this.AddEventTransition(ActionType.MotoReady, ActionType.MountWalkWall, new EvnMountWalkWall());
        this.AddEventTransition(ActionType.MotoReady, ActionType.MountOnSpring, new EvnMountOnSpring());
        this.AddEventTransition(ActionType.MotoReady, ActionType.MountOnBounceSpring, new EvnMountOnBounceSpring());
        this.AddEventTransition(ActionType.MotoReady, ActionType.MountRun, new EvnMountRun());
        this.AddEventTransition(ActionType.MotoReady, ActionType.MountJump, new EvnMountJump());
        this.AddEventTransition(ActionType.MotoReady, ActionType.MountAttack, new EvnMountAttack());

        // MountRun is one of only three states, with MotoReady and MountAttack, that have an
        // EvnMountDestroy row to MountEnd. Its EvnIdle row leaves the mounted group for Idle
        // without passing through MountEnd.
        this.AddEventTransition(ActionType.MountRun, ActionType.MountEnd, new EvnMountDestroy());
        this.AddEventTransition(ActionType.MountRun, ActionType.Idle, new EvnIdle());
        this.AddEventTransition(ActionType.MountRun, ActionType.MountJump, new EvnMountJump());
        this.AddEventTransition(ActionType.MountRun, ActionType.MountWalkWall, new EvnMountWalkWall());
        this.AddEventTransition(ActionType.MountRun, ActionType.MountAcc, new EvnMountAcc());
        this.AddEventTransition(ActionType.MountRun, ActionType.MountOnRope, new EvnMountOnRope());
        this.AddEventTransition(ActionType.MountRun, ActionType.MountOnBounceSpring, new EvnMountOnBounceSpring());
        this.AddEventTransition(ActionType.MountRun, ActionType.MountAttack, new EvnMountAttack());
        this.AddEventTransition(ActionType.MountRun, ActionType.MountOnSpring, new EvnMountOnSpring());

        // MountEnd leads back into the on-foot group: landing to Run, springs, or acceleration.
        // EvnMountGet returns to MotoReady and re-enters the mounted group.
        this.AddEventTransition(ActionType.MountEnd, ActionType.MotoReady, new EvnMountGet());
        this.AddEventTransition(ActionType.MountEnd, ActionType.OnSpring, new EvnOnSpring());
        this.AddEventTransition(ActionType.MountEnd, ActionType.OnBounceSpring, new EvnOnBounceSpring());
        this.AddEventTransition(ActionType.MountEnd, ActionType.Accelerate, new EvnAccelerateHit());
        this.AddEventTransition(ActionType.MountEnd, ActionType.Run, new EvnOnFloor());

        // MountAttack can go to every mounted movement state listed here, and is the third state
        // with an EvnMountDestroy exit.
        this.AddEventTransition(ActionType.MountAttack, ActionType.MountRun, new EvnMountRun());
        this.AddEventTransition(ActionType.MountAttack, ActionType.MountJump, new EvnMountJump());
        this.AddEventTransition(ActionType.MountAttack, ActionType.MountDJump, new EvnMountDJump());
        this.AddEventTransition(ActionType.MountAttack, ActionType.MountFall, new EvnMountFall());
        this.AddEventTransition(ActionType.MountAttack, ActionType.MountWalkWall, new EvnMountWalkWall());
        this.AddEventTransition(ActionType.MountAttack, ActionType.MountOnSpring, new EvnMountOnSpring());
        this.AddEventTransition(ActionType.MountAttack, ActionType.MountAcc, new EvnMountAcc());
        this.AddEventTransition(ActionType.MountAttack, ActionType.MountEnd, new EvnMountDestroy());

        // MountAcc has a self-row like Accelerate above. Unlike Accelerate, it leaves for MountRun
        // on EvnMountRun rather than on a dedicated end event.
        this.AddEventTransition(ActionType.MountAcc, ActionType.MountAcc, new EvnMountAcc());
        this.AddEventTransition(ActionType.MountAcc, ActionType.MountRun, new EvnMountRun());
        this.AddEventTransition(ActionType.MountAcc, ActionType.MountFall, new EvnMountFall());
        this.AddEventTransition(ActionType.MountAcc, ActionType.MountWalkWall, new EvnMountWalkWall());
        this.AddEventTransition(ActionType.MountAcc, ActionType.MountOnSpring, new EvnMountOnSpring());

        // MountJump is the only mounted state, besides MountAttack and MountFall, that can go to
        // MountDJump.
        this.AddEventTransition(ActionType.MountJump, ActionType.MountDJump, new EvnMountDJump());
        this.AddEventTransition(ActionType.MountJump, ActionType.MountOnBounceSpring, new EvnMountOnBounceSpring());
        this.AddEventTransition(ActionType.MountJump, ActionType.MountRun, new EvnMountRun());
        this.AddEventTransition(ActionType.MountJump, ActionType.MountOnSpring, new EvnMountOnSpring());
        this.AddEventTransition(ActionType.MountJump, ActionType.MountFall, new EvnMountFall());
        this.AddEventTransition(ActionType.MountJump, ActionType.MountWalkWall, new EvnMountWalkWall());
        this.AddEventTransition(ActionType.MountJump, ActionType.MountAttack, new EvnMountAttack());
        this.AddEventTransition(ActionType.MountJump, ActionType.MountAcc, new EvnMountAcc());

        // Like DJump on foot, MountDJump has no MountJump or MountDJump row. A mounted double jump
        // therefore cannot chain into another jump until a different state is reached.
        this.AddEventTransition(ActionType.MountDJump, ActionType.MountFall, new EvnMountFall());
        this.AddEventTransition(ActionType.MountDJump, ActionType.MountRun, new EvnMountRun());
        this.AddEventTransition(ActionType.MountDJump, ActionType.MountOnBounceSpring, new EvnMountOnBounceSpring());
        this.AddEventTransition(ActionType.MountDJump, ActionType.MountWalkWall, new EvnMountWalkWall());
        this.AddEventTransition(ActionType.MountDJump, ActionType.MountOnSpring, new EvnMountOnSpring());
        this.AddEventTransition(ActionType.MountDJump, ActionType.MountAttack, new EvnMountAttack());
        this.AddEventTransition(ActionType.MountDJump, ActionType.MountAcc, new EvnMountAcc());

        // MountFall has the most mounted targets. It is the only source for MountOnBalloon and
        // MountOnCrossPlane, and it can re-enter MountJump and MountDJump.
        this.AddEventTransition(ActionType.MountFall, ActionType.MountJump, new EvnMountJump());
        this.AddEventTransition(ActionType.MountFall, ActionType.MountDJump, new EvnMountDJump());
        this.AddEventTransition(ActionType.MountFall, ActionType.MountRun, new EvnMountRun());
        this.AddEventTransition(ActionType.MountFall, ActionType.MountWalkWall, new EvnMountWalkWall());
        this.AddEventTransition(ActionType.MountFall, ActionType.MountOnSpring, new EvnMountOnSpring());
        this.AddEventTransition(ActionType.MountFall, ActionType.MountOnBalloon, new EvnMountOnBalloon());
        this.AddEventTransition(ActionType.MountFall, ActionType.MountOnBounceSpring, new EvnMountOnBounceSpring());
        this.AddEventTransition(ActionType.MountFall, ActionType.MountOnCrossPlane, new EvnMountOnCrossPlane());
        this.AddEventTransition(ActionType.MountFall, ActionType.MountOnRope, new EvnMountOnRope());
        this.AddEventTransition(ActionType.MountFall, ActionType.MountAttack, new EvnMountAttack());
        this.AddEventTransition(ActionType.MountFall, ActionType.MountAcc, new EvnMountAcc());

        // The mounted wall walk is left by falling, running, or a spring.
        this.AddEventTransition(ActionType.MountWalkWall, ActionType.MountFall, new EvnMountFall());
        this.AddEventTransition(ActionType.MountWalkWall, ActionType.MountRun, new EvnMountRun());
        this.AddEventTransition(ActionType.MountWalkWall, ActionType.MountOnSpring, new EvnMountOnSpring());

        // A mounted spring is left only by falling or running.
        this.AddEventTransition(ActionType.MountOnSpring, ActionType.MountFall, new EvnMountFall());
        this.AddEventTransition(ActionType.MountOnSpring, ActionType.MountRun, new EvnMountRun());

        // MountOnBalloon has a single exit, to MountFall.
        this.AddEventTransition(ActionType.MountOnBalloon, ActionType.MountFall, new EvnMountFall());

        // The mounted bounce spring allows acceleration, jump and attack, matching the on-foot
        // bounce spring rows.
        this.AddEventTransition(ActionType.MountOnBounceSpring, ActionType.MountAcc, new EvnMountAcc());
        this.AddEventTransition(ActionType.MountOnBounceSpring, ActionType.MountJump, new EvnMountJump());
        this.AddEventTransition(ActionType.MountOnBounceSpring, ActionType.MountRun, new EvnMountRun());
        this.AddEventTransition(ActionType.MountOnBounceSpring, ActionType.MountFall, new EvnMountFall());
        this.AddEventTransition(ActionType.MountOnBounceSpring, ActionType.MountAttack, new EvnMountAttack());

        // The mounted cross plane is left by falling or reaching a rope.
        this.AddEventTransition(ActionType.MountOnCrossPlane, ActionType.MountFall, new EvnMountFall());
        this.AddEventTransition(ActionType.MountOnCrossPlane, ActionType.MountOnRope, new EvnMountOnRope());

        // MountOnRope has a single exit, to MountFall. The mounted rope is entered from MountRun,
        // MountFall and MountOnCrossPlane.
        this.AddEventTransition(ActionType.MountOnRope, ActionType.MountFall, new EvnMountFall());
    }

    /// <summary>
    /// Evaluates the registered events immediately through CheckEvents, so a jump request can
    /// change state in the same call. The return is true whether or not any transition fired.
    /// </summary>
    public override bool Jump()
    {
        this.CheckEvents();
        return true;
    }

    /// <summary>
    /// Returns true without calling CheckEvents, unlike Jump. An attack therefore changes state
    /// only through EvnAttack or EvnMountAttack when events are next checked.
    /// </summary>
    public override bool Attack()
    {
        return true;
    }
}
