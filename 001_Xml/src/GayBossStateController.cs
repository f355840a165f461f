/*
 * State controller for the GayBoss. It names the animations, registers the Show, Idle, Attack,
 * Attack2 and Death actions, and ignores any state change once Death is reached.
 */
using UnityEngine;

public class GayBossStateController : BiontStateController
{

    public GayBossStateController()
        : base()
    {

    }

    public override void Awake()
    {
        base.Awake();
    }

    public override void Update()
    {
        base.Update();
    }

    public override void SetInit()
    {
        base.SetInit();
        // Empty strings keep the later names at their positions in the array.
        animationsName = new string[] { "Show", "", "Idle", "Attack", "Death", "", "Attack2" };
        SetRegistAction();
    }

    /// <summary>
    /// 状态动作
    /// </summary>
    public override void SetRegistAction()
    {
        base.SetRegistAction();

        SetAddAction(new GayBossAttack2State(eActor));
        SetAddAction(new GayBossAttackState(eActor));
        SetAddAction(new GayBossDeathState(eActor));
        SetAddAction(new GayBossIdleState(eActor));
        SetAddAction(new GayBossShowState(eActor));
    }

    public override void SetChangeState(BiontState newstate)
    {
        switch (curState)
        {
            case BiontState.Show:
                break;
            case BiontState.Idle:
                break;
            case BiontState.Attack:
                break;
            case BiontState.Death:
                // Returning here makes Death final: no later state change reaches the base class.
                return;
            case BiontState.Attack2:
                break;
            default:
                break;
        }
        base.SetChangeState(newstate);
    }
}
