/*
 * Keeps the pet in SpecialShow until its current animation finishes, then switches it to Idle.
 */
using UnityEngine;
public class PetSpecialShowState : BiontBaseAction
{
	public PetSpecialShowState(EnemyActor eactor):base(eactor,BiontState.SpecialShow){}
	public override void SetStateBegin(){
		base.SetStateBegin();
	}
	public override void SetStateLast(){
		base.SetStateLast();
		// normalizedTime reaches 1.0 when one full play ends.
		if(esController.curStateInfo.normalizedTime>=1.0){
			esController.SetChangeState(BiontState.Idle);
		}
	}
	public override void SetStateEnd(){
		base.SetStateEnd();
	}
}
