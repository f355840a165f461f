/*
 * When the player enters, spawns targetObj from the pool 13 units ahead of the player on z, with
 * no parent.
 */
using UnityEngine;

public class ShowSomeThingTriggerController : MonoBehaviour
{
    public GameObject targetObj;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            Vector3 tempPos = GameManager.instance.Player.transform.position + new Vector3(0, 0, 13);

            UIObjectPool.instance.GetObjectByName(targetObj, null, pos: tempPos);


        }
    }
}
