/*
 * One state of an enemy or pet state machine. It keeps the actor it acts on, the BiontState slot
 * it fills in BiontStateController (GetEnemyState) and the actor's state controller, through which
 * subclasses read the animation time and request the next state. The three hooks are called by
 * the controller when the state begins, on every frame its animation plays, and when it ends.
 */
public class BiontBaseAction
{
    public EnemyActor eActor;
    public BiontStateController esController;
    protected BiontState enemyState;

    public BiontBaseAction(EnemyActor eactor, BiontState state)
    {
        eActor = eactor;
        enemyState = state;
        esController = eactor.GetComponent<BiontStateController>();
    }

    public BiontState GetEnemyState()
    {
        return enemyState;
    }

    public virtual void SetStateBegin()
    {

    }

    public virtual void SetStateLast()
    {

    }

    public virtual void SetStateEnd()
    {

    }
}
