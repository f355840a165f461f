/*
 * Carries the player along a path by balloon. When the player touches it, the player is moved onto
 * the handle, parented there and flagged as riding. The balloon then tweens from its own position
 * through m_pathPoint. When the tween ends, the flag is cleared and the player is released.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 气球
/// </summary>
public class Balloon : Spline
{

    public Transform m_handle;

    private Transform m_target;

    void OnTriggerEnter(Collider other)
    {
        if(!GameManager.GetIsPlayer(other))
            return;


        m_target = other.transform;



        // The player is shifted by the gap between its head and the handle, then parented to the
        // handle so it moves with the balloon.
        Vector3 offset = GameManager.instance.Player.HeadTran.position - m_handle.position;
        m_target.position -= offset;

        m_target.SetParent(m_handle);

        GameManager.instance.Player.m_flags.m_isOnBallon = true;

        // Slot 0 holds the balloon's current position, so the array is one longer than
        // m_pathPoint: three path points give a four-point path.
        Vector3[] paths = new Vector3[m_pathPoint.Length + 1];
        paths[0] = transform.position;
        for(int i = 1;i<paths.Length;i++)
        {
            paths[i] = m_pathPoint[i - 1].position;
        }


        DoSplineMove(transform, paths).OnComplete(() =>
        {
            GameManager.instance.Player.m_flags.m_isOnBallon = false;
            m_target.SetParent(null);
            m_target = null;
        });
    }
}
