/*
 * Enemy entrance states, both registered as BiontState.SpecialShow through the base constructor.
 * The goblin state checks every frame whether its entrance animation has finished and then
 * requests Walk. The robot state only defers to the base class.
 */
using UnityEngine;

//哥布林出场动画
public class GoblinSpecialShowState : BiontBaseAction {
    public GoblinSpecialShowState(EnemyActor eactor) : base(eactor, BiontState.SpecialShow) {

    }

    public override void SetStateBegin() {
        base.SetStateBegin();
    }

    public override void SetStateLast() {
        base.SetStateLast();
        // A normalizedTime of 1 means one full play of the clip. Using >= still triggers when a
        // frame skips past exactly 1.
        if (esController.curStateInfo.normalizedTime >= 1) {
            esController.SetChangeState(BiontState.Walk);
        }
    }

    public override void SetStateEnd() {
        base.SetStateEnd();
    }
}

//机器人出场动画
public class LongRobotSpecialShowState : BiontBaseAction {
    public LongRobotSpecialShowState(EnemyActor eactor) : base(eactor, BiontState.SpecialShow) {

    }

    public override void SetStateBegin() {
        base.SetStateBegin();
    }

    public override void SetStateLast() {
        base.SetStateLast();
    }

    public override void SetStateEnd() {
        base.SetStateEnd();
    }
}
