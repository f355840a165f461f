/*
 * Base of everything driven by a BiontStateController: ordinary enemies, bosses and pets. It holds
 * the state controller that subclasses link in Start, and receives SetEnterTrigger when the player
 * enters the enemy's trigger zone (NormalEnemyTrigger).
 */
using UnityEngine;

public class EnemyActor : MonoBehaviour
{
    public BiontStateController esController;

    public virtual void Start()
    {

    }

    public virtual void SetEnterTrigger()
    {

    }
}
