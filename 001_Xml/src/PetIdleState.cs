/*
 * The pet's resting state: it only follows the player (PetController moves it and starts Attack).
 */
public class PetIdleState : BiontBaseAction
{
	public PetIdleState(EnemyActor eactor):base(eactor,BiontState.Idle){}
}
