/*
 * A coin thrown by the goblin (GoblinController.throwBullets[1]). SetBeginDown makes it fall from
 * where it was thrown down to the height of the road.
 */
using UnityEngine;
using DG.Tweening;

public class Coin : MonoBehaviour
{
    public float downTime = 0.5f;

    public void SetBeginDown()
    {
        // 落到路面的高度，与Boss的地面特效取同一高度
        transform.DOMoveY(GroundManager.instance.m_preRoad.StartPoint.position.y, downTime);
    }
}
