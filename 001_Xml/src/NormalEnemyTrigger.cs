/*
 * A trigger volume that starts an enemy when the player enters it: it calls SetEnterTrigger on
 * target, or on its parent's EnemyActor when target is empty, then deactivates itself so it fires
 * only once.
 */
using UnityEngine;
using LitJson;

public class NormalEnemyTrigger : MonoBehaviour
{
    public Transform target;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer(Layers.Player))
        {
            if (target == null)
            {
                this.transform.parent.GetComponent<EnemyActor>().SetEnterTrigger();
            }
            else
            {
                target.GetComponent<EnemyActor>().SetEnterTrigger();
            }
            GameHelper.SetActiveSafely(this.gameObject, false);
        }
    }
}
