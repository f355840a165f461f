/*
 * Third GayRobot attack: the beams themselves are fired by GayRobotAnimationReciver; this state
 * only ends the attack and hides its charge effect.
 */
using UnityEngine;

public class GayRobotAttack3State : BiontBaseAction
{
    public GayRobotAttack3State(EnemyActor eactor)
        : base(eactor, BiontState.Attack3)
    {

    }

    public override void SetStateBegin()
    {
        base.SetStateBegin();
    }

    public override void SetStateLast()
    {
        base.SetStateLast();
        if (esController.curStateInfo.normalizedTime >= 1)
        {
            esController.SetChangeState(BiontState.Idle);
            // The charge effect is hidden when the clip ends.
            eActor.GetComponent<GayRobotController>().SetDisappearAttackeEffectStep1();
        }
    }

    public override void SetStateEnd()
    {
        base.SetStateEnd();
        // It is hidden again on exit, which also covers the state being left early.
        eActor.GetComponent<GayRobotController>().SetDisappearAttackeEffectStep1();
    }
}
