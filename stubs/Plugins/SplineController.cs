/*
 * Stand-in for the SplineController path component (outside code), written from its callers
 * (CoinPath, yunsuSpline). Setup reads the positions of the control points mTransforms; getPoint
 * gives the point of a Catmull-Rom curve through them for t from 0 (first point) to 1 (last
 * point), and getPointAtTime the point reached after time when the whole path takes Duration.
 */
using UnityEngine;

public class SplineController : MonoBehaviour
{
    public Transform[] mTransforms;

    private Vector3[] mPoints;
    private bool mClosed;
    private float mDuration = 1;

    public float Duration
    {
        get { return mDuration; }
        set { mDuration = value; }
    }

    /// <summary>
    /// Takes the control points' current positions; a closed path runs from the last point back
    /// to the first.
    /// </summary>
    public void Setup(bool closed)
    {
        mClosed = closed;
        mPoints = new Vector3[mTransforms.Length];
        for (int i = 0; i < mTransforms.Length; i++)
        {
            mPoints[i] = mTransforms[i].position;
        }
    }

    public Vector3 getPointAtTime(float time)
    {
        return getPoint(time / mDuration);
    }

    /// <summary>
    /// t is clamped to 0..1 and spread evenly over the segments between control points.
    /// </summary>
    public Vector3 getPoint(float t)
    {
        int n = mPoints.Length;
        if (n == 1)
        {
            return mPoints[0];
        }
        if (t < 0) t = 0;
        if (t > 1) t = 1;
        int segments = mClosed ? n : n - 1;
        float f = t * segments;
        int seg = (int)f;
        if (seg >= segments) seg = segments - 1;
        float u = f - seg;

        Vector3 p0 = GetControlPoint(seg - 1);
        Vector3 p1 = GetControlPoint(seg);
        Vector3 p2 = GetControlPoint(seg + 1);
        Vector3 p3 = GetControlPoint(seg + 2);

        float u2 = u * u;
        float u3 = u2 * u;
        return ((p1 * 2) + (p2 - p0) * u + (p0 * 2 - p1 * 5 + p2 * 4 - p3) * u2 + (p1 * 3 - p0 - p2 * 3 + p3) * u3) * 0.5f;
    }

    // An open path repeats its end points; a closed one wraps around.
    private Vector3 GetControlPoint(int i)
    {
        int n = mPoints.Length;
        if (mClosed)
        {
            return mPoints[((i % n) + n) % n];
        }
        if (i < 0) i = 0;
        if (i > n - 1) i = n - 1;
        return mPoints[i];
    }
}
