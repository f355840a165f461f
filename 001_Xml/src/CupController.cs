/*
 * Turns a trigger volume into a gold cup pickup that spawns an effect on the player, hides the cup
 * and adds the GoldCup coin value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CupController : MonoBehaviour
{
    public GameObject cupCoinEffect;

    private void OnTriggerEnter(Collider other)
    {
        // Either a collider on the Player layer or the player's coin-collect object counts as
        // picking up the cup.
        if (other.gameObject.layer == LayerMask.NameToLayer("Player") || other.gameObject == GameManager.instance.Player.m_coinCollect)
        {
            UIObjectPool.instance.GetObjectByName(cupCoinEffect, GameManager.instance.Player.transform, true,true, Vector3.zero,true);
            GameHelper.SetActiveSafely(gameObject, false);
            GameManager.instance.AddCoin((int)TypeCoinValue.GoldCup);
        }
    }
}
