/*
 * Drives an enemy's Animator through numbered states, pairing each state with a registered
 * BiontBaseAction. SetAddAction stores each action in the slot given by its state value.
 * SetNewState ends the old action, writes the new state to the StateI integer parameter and begins
 * the new action. Update calls SetStateLast every frame in which the base-layer animation matches
 * that state's name.
 */
using UnityEngine;

public class BiontStateController : MonoBehaviour {

	public Animator anim;
	public AnimatorStateInfo curStateInfo;
	public EnemyActor eActor;
	protected BiontBaseAction [] ebActions;
	public BiontState curState;
	public string [] animationsName;
	public int stateI;

	public virtual void Awake()
	{
		curState = BiontState.None;
		if(GetComponentInChildren<Animator>() != null)
		{
			anim = GetComponentInChildren<Animator>();
		}
		eActor = GetComponent<EnemyActor>();
		// Nine slots, indexed by the integer value of BiontState.
		ebActions = new BiontBaseAction[9];
		stateI = Animator.StringToHash("StateI");
		anim.SetInteger(stateI, (int)BiontState.None);
	}

	public virtual void Update()
	{
		if(curState == BiontState.None)
		{
			return;
		}
		curStateInfo = anim.GetCurrentAnimatorStateInfo(0);
		if(GetCurAnimNameMaching())
		{
			ebActions[(int)curState].SetStateLast();
		}
	}

	public virtual void SetInit()
	{

	}

	public virtual void SetRegistAction()
	{
		
	}

	public void SetAddAction(BiontBaseAction ebaction)
	{
		ebActions[(int)ebaction.GetEnemyState()] = ebaction;
	}
	
	public virtual void SetChangeState(BiontState newstate)
	{
		SetNewState (newstate);
	}

	public void SetNewState(BiontState newstate)
	{
		// Repeating the current state or asking for None changes nothing.
		if(curState == newstate || newstate == BiontState.None)
		{
			return;
		}
		if(curState != BiontState.None)
		{
			ebActions[(int)curState].SetStateEnd();
		}
		curState = newstate;
		anim.SetInteger(stateI, (int)curState);
		if(curState != BiontState.None)
		{
			ebActions[(int)curState].SetStateBegin();
		}
	}
		
	/// <summary>
	/// Gets the current animation name matching.
	/// </summary>
	/// <returns>true means current animation running.</returns>
	public bool GetCurAnimNameMaching()
	{
		// animationsName needs an entry at the index of every state that is entered.
		return curStateInfo.IsName (animationsName[(int)curState]);
	}
}
