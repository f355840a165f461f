/*
 * Sets up a pet's state machine on top of BiontStateController. SetInit swaps in the four pet
 * animation names and registers one state object for each of Idle, Show, SpecialShow and Attack,
 * and every state change passes straight to the base class.
 */
using UnityEngine;

public class PetStateController : BiontStateController
{
	public override void Awake(){
		base.Awake();
	}

	public override void Update(){
		base.Update();
	}

	public override void SetInit ()
	{
		base.SetInit ();

		// Replaces the list the base SetInit set just above, and lists the clips in a different
		// order from the registration below.
		animationsName = new string[] {
			"Show",
			"SpecialShow",
			"Idle",
			"Attack"
		};

		SetRegistAction();
	}

	public override void SetRegistAction ()
	{
		base.SetRegistAction ();

		SetAddAction( new PetIdleState(eActor) );
		SetAddAction( new PetShowState(eActor) );
		SetAddAction( new PetSpecialShowState(eActor) );
		SetAddAction( new PetAttackState(eActor) );

	}

	public override void SetChangeState(BiontState newstate)
	{
		switch( curState )
		{
		case BiontState.Show:
			break;
		case BiontState.SpecialShow:
			break;
		case BiontState.Idle:
			break;
		case BiontState.Attack:
			break;
		}

		base.SetChangeState(newstate);
	}
		
}
