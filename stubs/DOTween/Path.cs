// Replacement for DOTween written for this project: paths for DOPath (Catmull-Rom curves through
// the points, walked at an even speed).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum PathType
    {
        CatmullRom
    }

    public enum PathMode
    {
        Full3D
    }

    public struct PathOptions
    {
        internal bool closePath;
    }

    public class Path
    {
        readonly Vector3[] m_waypoints;
        readonly int m_resolution;
        Vector3[] m_points;
        bool m_closed;
        // Samples along the curve: segment, time in the segment, and the length walked so far.
        readonly List<int> m_sampleSegments = new List<int>();
        readonly List<float> m_sampleTimes = new List<float>();
        readonly List<float> m_sampleLengths = new List<float>();

        internal Path(Vector3[] waypoints, int resolution)
        {
            m_waypoints = waypoints;
            m_resolution = Math.Max(1, resolution);
        }

        internal float length { get { return m_sampleLengths[m_sampleLengths.Count - 1]; } }

        // The path starts where the target is when the tween starts and goes through the waypoints
        // (and back to the start when closed).
        internal void Init(Vector3 start, bool closePath)
        {
            List<Vector3> points = new List<Vector3>();
            points.Add(start);
            points.AddRange(m_waypoints);
            if (closePath)
            {
                points.Add(start);
            }
            m_points = points.ToArray();
            m_sampleSegments.Clear();
            m_sampleTimes.Clear();
            m_sampleLengths.Clear();
            float walked = 0f;
            Vector3 last = start;
            for (int segment = 0; segment < m_points.Length - 1; segment++)
            {
                for (int i = segment == 0 ? 0 : 1; i <= m_resolution; i++)
                {
                    float time = (float)i / m_resolution;
                    Vector3 point = GetPoint(segment, time, closePath);
                    walked += Vector3.Distance(last, point);
                    last = point;
                    m_sampleSegments.Add(segment);
                    m_sampleTimes.Add(time);
                    m_sampleLengths.Add(walked);
                }
            }
            m_closed = closePath;
        }

        // The point at that share (0 to 1) of the path's length.
        internal Vector3 GetPointAtPercentage(float percentage)
        {
            if (m_points.Length < 2)
            {
                return m_points[0];
            }
            float wanted = percentage * length;
            int i = 1;
            while (i < m_sampleLengths.Count - 1 && m_sampleLengths[i] < wanted)
            {
                i++;
            }
            float from = m_sampleLengths[i - 1], to = m_sampleLengths[i];
            float share = to > from ? (wanted - from) / (to - from) : 1f;
            int segment = m_sampleSegments[i];
            float startTime = m_sampleSegments[i - 1] == segment ? m_sampleTimes[i - 1] : 0f;
            return GetPoint(segment, startTime + (m_sampleTimes[i] - startTime) * share, m_closed);
        }

        // Catmull-Rom between points[segment] and points[segment + 1].
        Vector3 GetPoint(int segment, float t, bool closePath)
        {
            int last = m_points.Length - 1;
            Vector3 p1 = m_points[segment];
            Vector3 p2 = m_points[segment + 1];
            Vector3 p0 = segment > 0 ? m_points[segment - 1] : (closePath ? m_points[last - 1] : p1);
            Vector3 p3 = segment + 2 <= last ? m_points[segment + 2] : (closePath ? m_points[1] : p2);
            float t2 = t * t, t3 = t2 * t;
            return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
        }
    }
}
