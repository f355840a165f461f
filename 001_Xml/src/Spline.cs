/*
 * Base for objects that move something along a path through m_pathPoint. SplineMove builds a path
 * from the player's position to a chosen point onward and passes it to DoSplineMove. DoSplineMove
 * starts a speed-based DOTween path, kills the player's guide line tween and keeps the new tween.
 * Balloon and Rope call DoSplineMove with their own paths. In the editor, the path is previewed as
 * a curve.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 表示控制曲线物体
/// </summary>
public class Spline : GameUnilt
{

    public PathType m_pathType = PathType.CatmullRom;

    public float speed = 15;

    public Transform[] m_pathPoint;


    public bool m_isDrawCoinPos;

    public int m_coinNumPreSet = 5;

    public AnimationCurve m_curve;

    private Tween m_tween;

    private Tween SplineTween
    {
        get { return m_tween; }
    }



    public Tween SplineMove(Transform target,int pathIndex)
    {
        Vector3[] paths;

        // If pathIndex is the last point, the path is the player's position followed by that last
        // point. Otherwise it is the player's position followed by the points after pathIndex.
        // With five points, index 1 gives player, p2, p3, p4, and index 4 gives player, p4.
        if (pathIndex == m_pathPoint.Length - 1)
        {
            paths = new Vector3[m_pathPoint.Length - pathIndex + 1];
        }
        else
        {
            paths = new Vector3[m_pathPoint.Length - pathIndex];
        }

        if (paths.Length > 0)
        {
            paths[0] = GameManager.instance.Player.transform.position;
        }

        for (int i = 1; i < paths.Length; i++)
        {
            
            
            if (i + pathIndex >= m_pathPoint.Length)
            {
               paths[i] = m_pathPoint[m_pathPoint.Length - 1].position;
            }
            else
            {
                paths[i] = m_pathPoint[i + pathIndex].position;
            }
        }

        return DoSplineMove(target, paths);
    }



    public Tween DoSplineMove(Transform target,Vector3[] pathPoint)
    {

        // Because the tween is speed-based, speed is in units per second and the duration follows
        // from path length. The path is open and sampled at resolution 10.
        TweenParams tParam = new TweenParams();
        tParam.SetSpeedBased(true);
        Tween tempTween = target.DOPath(pathPoint, speed, m_pathType, PathMode.Full3D, 10).SetAs(tParam)
                        .SetEase(Ease.Linear).SetOptions(false);

        // DOTween keeps one OnComplete callback, so a caller that sets its own, as Balloon and
        // Rope do, replaces this reset of m_isOnSpring.
        tempTween.OnComplete(() =>
        {
            GameManager.instance.Player.m_flags.m_isOnSpring = false;
        });

        if(GameManager.instance.Player.GuideLineTween != null)
        {
            GameManager.instance.Player.GuideLineTween.Kill();
        }

        m_tween = tempTween;

        return tempTween;
    }




    void OnDrawGizmos()
    {

        if(Application.isPlaying)
            return;
        
        if(m_pathPoint == null || m_pathPoint.Length <= 0)
            return;

        Vector3[] pathPositions = new Vector3[m_pathPoint.Length];

        for(int i=0;i<pathPositions.Length;i++)
        {
            if(m_pathPoint[i] == null)
                return;
            pathPositions[i] = m_pathPoint[i].position;
        }


        // With m_isDrawCoinPos set, the preview also marks m_coinNumPreSet positions along the
        // curve.
        if (m_isDrawCoinPos)
            Tool.SetDrawGizmosCurved(pathPositions, m_coinNumPreSet);
        else
            Tool.SetDrawGizmosCurved(pathPositions);
    }
}
