/*
 * The pet's entrance with the run: plays once, then switches the pet to Idle.
 */
public class PetShowState : BiontBaseAction
{
	public PetShowState(EnemyActor eactor):base(eactor,BiontState.Show){}
	public override void SetStateLast(){
		base.SetStateLast();
		if(esController.curStateInfo.normalizedTime>=1.0){
			esController.SetChangeState(BiontState.Idle);
		}
	}
}
