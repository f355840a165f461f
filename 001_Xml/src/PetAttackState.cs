/*
 * The pet attacks with the player: plays once, then switches the pet back to Idle.
 */
public class PetAttackState : BiontBaseAction
{
	public PetAttackState(EnemyActor eactor):base(eactor,BiontState.Attack){}
	public override void SetStateLast(){
		base.SetStateLast();
		if(esController.curStateInfo.normalizedTime>=1.0){
			esController.SetChangeState(BiontState.Idle);
		}
	}
}
