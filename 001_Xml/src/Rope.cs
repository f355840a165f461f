/*
 * Lets the player ride along a rope drawn through m_pathPoint. Update first linecasts each rope
 * segment against the Player layer; on a hit it creates a child move point and arms. While armed,
 * it tracks where the player crosses the rope. Once that crossing point rises above the player's
 * head, the move point tweens along the rest of the rope with the player parented to it.
 * DetachRope ends the ride.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

/// <summary>
/// 绳子
/// </summary>
public class Rope : Spline
{

    GameObject m_movePoint;

    public bool m_isReadyOnRope = false;

    void Update()
    {
        if (m_movePoint == null)
        {
            // Segments run between consecutive path points, and the first segment hit is enough to
            // arm.
            for (int i = 0; i < m_pathPoint.Length - 1; i++)
            {
                if (Physics.Linecast(m_pathPoint[i].position, m_pathPoint[i + 1].position, 1 << LayerMask.NameToLayer("Player")))
                {
                    m_isReadyOnRope = true;

                    m_movePoint = new GameObject();
                    m_movePoint.transform.SetParent(transform);

                    break;
                }
            }
        }

        if (m_isReadyOnRope)
        {

            for (int i = 0; i < m_pathPoint.Length - 1; i++)
            {
                RaycastHit hit;

                if (Physics.Linecast(m_pathPoint[i].position, m_pathPoint[i + 1].position, out hit, 1 << LayerMask.NameToLayer("Player")))
                {
                    m_movePoint.transform.position = hit.point;

                    if (m_movePoint.transform.position.y > GameManager.instance.Player.HeadTran.position.y)
                    {
                        m_isReadyOnRope = false;
                        List<Vector3> paths = new List<Vector3>();
                        paths.Add(hit.point);
                        // The path starts at the hit point and continues through the later points:
                        // a hit on segment 1 of four points gives the hit, point 2 and point 3.
                        for (int j = i + 1; j < m_pathPoint.Length; j++)
                        {
                            paths.Add(m_pathPoint[j].position);
                        }

                        DoSplineMove(m_movePoint.transform, paths.ToArray()).OnComplete(() =>
                        {
                            DetachRope();
                        });

                        GameManager.instance.Player.OnRope();
                        GameManager.instance.Player.transform.SetParent(m_movePoint.transform);
                        break;
                    }
                }
            }
        }
    }


	private void DetachRope()
	{
		GameManager.instance.Player.transform.SetParent (null);
		GameManager.instance.Player.LeaveRope ();
		// A destroyed move point compares equal to null, so Update resumes detection for the next
		// ride.
		Destroy (m_movePoint);

        m_isReadyOnRope = false;
	}
}
