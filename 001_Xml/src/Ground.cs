/*
 * Each road segment finds and caches its start and end markers on first use, and when the player
 * enters its trigger it reports its index and lines the player up with its start.
 */
using UnityEngine;
using System.Collections.Generic;

public class Ground : MonoBehaviour
{
    public Transform m_defaultStartPoint;
    public Transform m_defaultEndPoint;
    RecordHelper m_recordHelper;
    public Transform birthTran;
    public Transform winPoint;
    public List<Transform> m_relivePoint = new List<Transform>();

    int m_roadIndex;

    public Transform StartPoint
    {
        get
        {
            // The search runs only while the field is unassigned: the first descendant named
            // StartPos is cached, and a segment without one throws on every access.
            if (m_defaultStartPoint == null)
            {
                foreach (Transform tran in GetComponentsInChildren<Transform>())
                {
                    if (tran.name == "StartPos")
                    {
                        m_defaultStartPoint = tran;
                        return m_defaultStartPoint;
                    }
                }
                throw new System.NullReferenceException("没有路段起始点");
            }
            return m_defaultStartPoint;
        }
    }

    public Transform EndPoint
    {
        get
        {
            // This is the same lookup as StartPoint, but for the child named EndPos.
            if (m_defaultEndPoint == null)
            {
                foreach (Transform tran in GetComponentsInChildren<Transform>())
                {
                    if (tran.name == "EndPos")
                    {
                        m_defaultEndPoint = tran;
                        return m_defaultEndPoint;
                    }
                }
                throw new System.NullReferenceException("没有路段结束点");
            }
            return m_defaultEndPoint;
        }
    }

    /// <summary>
    /// This is 0 until something assigns it.
    /// </summary>
    public int RoadIndex
    {
        get { return m_roadIndex; }
        set { m_roadIndex = value; }
    }


    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            GroundManager.instance.EnterRoad(m_roadIndex);
            // The heading is copied from the start point, but only the x coordinate is, so a
            // player at (3, 1, 40) entering a start at (0, 0, 30) ends up at (0, 1, 40).
            GameManager.instance.Player.transform.forward = StartPoint.transform.forward;
            Vector3 originPos = GameManager.instance.Player.transform.position;
            GameManager.instance.Player.transform.position = new Vector3(StartPoint.position.x, originPos.y, originPos.z);
        }
    }
}
