/*
 * State controller for the flying monster. SetInit lists its animation names and registers the
 * Idle and Show actions; state changes go straight to the base class.
 */
using UnityEngine;

public class FlyMonsterStateController : BiontStateController
{

    public FlyMonsterStateController()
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
        animationsName = new string[] { "Show", "", "Idle" };
        SetRegistAction();
    }

    /// <summary>
    /// 状态动作
    /// </summary>
    public override void SetRegistAction()
    {
        base.SetRegistAction();

        SetAddAction(new FlyMonsterIdleState(eActor));
        SetAddAction(new FlyMonsterShowState(eActor));
             
    }

    public override void SetChangeState(BiontState newstate)
    {
        // Every case breaks, so no transition is blocked.
        switch (curState)
        {
            case BiontState.Show:
                break;
            case BiontState.Idle:
                break;
            default:
                break;
        }
        base.SetChangeState(newstate);
    }
}
