/*
 * Static helpers used across gameplay code. They cover distance between body surfaces, Transform
 * setters for one position component, delayed actions run as coroutines, timing loops that log
 * elapsed seconds, a random increment, angle conversion and editor gizmo drawing.
 * SetDrawGizmosCurved pads the waypoints and samples them through GetPointOnCurve, a Catmull-Rom
 * evaluator, to draw the path and optional marker spheres.
 */
using UnityEngine;
using System.Collections;

using System;

/// <summary>
/// 工具
/// </summary>
public static class Tool
{


    /// <summary>
    /// Subtracts both radii from the center distance: centers 10 apart with radii 2 and 1 give 7.
    /// Overlapping bodies give a negative value.
    /// </summary>
    public static float GetDistanceDisBody(Vector3 targetV3, Vector3 selfV3, float targetBodyRadius, float selfBodyRadius)
    {
        return Vector3.Distance(targetV3,selfV3) - targetBodyRadius - selfBodyRadius;
    }

    public static float GetDistanceDisBody(Vector3 targetV3, Vector3 selfV3, float targetBodyRadius)
    {
        return Vector3.Distance(targetV3, selfV3) - targetBodyRadius;
    }

    /// <summary>
    /// Each setter replaces one component, keeps the other two, and writes the whole vector back.
    /// </summary>
    public static void SetPositionX(this Transform t, float newX)
    {
        t.position = new Vector3(newX, t.position.y, t.position.z);
    }

    public static void SetPositionY(this Transform t, float newY)
    {
        t.position = new Vector3(t.position.x, newY, t.position.z);
    }

    public static void SetPositionZ(this Transform t, float newZ)
    {
        t.position = new Vector3(t.position.x, t.position.y, newZ);
    }


    public static void SetLocalPositionX(this Transform t, float newX)
    {
        t.localPosition = new Vector3(newX, t.localPosition.y, t.localPosition.z);
    }

    public static void SetLocalPositionY(this Transform t, float newY)
    {
        t.localPosition = new Vector3(t.localPosition.x, newY, t.localPosition.z);
    }

    public static void SetLocalPositionZ(this Transform t, float newZ)
    {
        t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, newZ);
    }

    /// <summary>
    /// The coroutine runs on m, so it stops if m is destroyed or its GameObject is deactivated.
    /// </summary>
    public static Coroutine SetCoroutine(this MonoBehaviour m, Action action, float delayTime = 0, bool isIgnoreTimeScale = false)
    {
        return m.StartCoroutine(StartDelay(action, delayTime, isIgnoreTimeScale));
    }

    public static Coroutine SetCoroutine(this MonoBehaviour m, IEnumerator iEnumerator)
    {
        return m.StartCoroutine(iEnumerator);
    }

    private static IEnumerator StartDelay(Action action, float delayTime, bool isIgnoreTimeScale = false)
    {
        // Unscaled mode checks Time.unscaledTime once per frame, so it still finishes while
        // Time.timeScale is 0.
        if (isIgnoreTimeScale)
        {
            var tempTime = Time.unscaledTime + delayTime;
            while (Time.unscaledTime < tempTime)
                yield return null;
        }
        else
        {
            // Scaled mode waits one frame for a zero or negative delay. Otherwise it uses
            // WaitForSeconds, which follows Time.timeScale.
            if (delayTime <= 0)
                yield return null;
            else
                yield return new WaitForSeconds(delayTime);
        }
        // A null action simply ends the coroutine after the wait.
        if (action != null)
            action();
    }

    /// <summary>
    /// Runs action Num times and logs the elapsed real time in seconds. The overload below uses
    /// 100000 runs.
    /// </summary>
    public static void SetCheckEfficiency(Action action, int Num)
    {
        float tempTime1 = Time.realtimeSinceStartup;
        for (int i = 0; i < Num; i++)
        {
            action();
        }
        Debug.Log("效率检测" + (Time.realtimeSinceStartup - tempTime1));
    }

    public static void SetCheckEfficiency(Action action)
    {
        float tempTime1 = Time.realtimeSinceStartup;
        for (int i = 0; i < 100000; i++)
        {
            action();
        }
        Debug.Log("效率检测" + (Time.realtimeSinceStartup - tempTime1));
    }

    public static int GetAddRandom(int num)
    {
        // Random.Range with int bounds excludes the max, so 5 gives 5 to 14, while 1 or less
        // always gives 1.
        return num > 1 ? (num + UnityEngine.Random.Range(0, 10)) : 1;
    }

    /// <summary>
    /// Degrees multiplied by this give radians; GetRadianToAngle divides by the same value.
    /// </summary>
    static float angleToRadianConstant = 0.017453292f;

    public static float GetAngleToRadian(float angle)
    {
        return angle * angleToRadianConstant;
    }

    public static float GetRadianToAngle(float radian)
    {
        return radian / angleToRadianConstant;
    }

    /// <summary>
    /// Draws straight segments between consecutive waypoints; fewer than two waypoints draw
    /// nothing.
    /// </summary>
    public static void SetDrawGizmosStraight(Vector3[] wayPoints)
    {
        for (int i = 0; i < wayPoints.Length - 1; i++)
            Gizmos.DrawLine(wayPoints[i], wayPoints[i + 1]);
    }

    public static void SetDrawGizmosCurved(Vector3[] waypoints, int num = 0)
    {
        Vector3[] Gizmos_Vals;															//Values we calculate for drawing
        Vector3[] currentPipe;
        Vector3 pos;																		//Position we are building

        //Fix starting points
        currentPipe = new Vector3[waypoints.Length + 2];								//Setting array size
        // The waypoints move to index 1. The front pad is waypoint 1 and the back pad repeats the
        // last waypoint, giving the outer sections their fourth control point. At least two
        // waypoints are required.
        waypoints.CopyTo(currentPipe, 1);												//Copying from reference
        currentPipe[0] = waypoints[1];													//Correcting the extras
        currentPipe[currentPipe.Length - 1] = currentPipe[currentPipe.Length - 2];		//Correcting the extras


        int drawResolution = 10;

        // Ten steps per padded point: four waypoints pad to six, giving 60 steps and 61 samples.
        int vCount = currentPipe.Length * drawResolution;								//Verties to draw

        System.Collections.Generic.List<Vector3> _t = new System.Collections.Generic.List<Vector3>();

        // Markers fall every vCount / (num + 1) samples, starting at that step. With 60 steps and
        // num 5 they land on samples 10, 20 and so on up to 60. With num 0, only the final sample
        // is marked.
        int tempNum = vCount / (num + 1);
        int tempCount = tempNum;


        Gizmos_Vals = new Vector3[vCount + 1];


        for (int i = 0; i <= vCount; i++)
        {
            float t = i / (float)vCount;
            pos = GetPointOnCurve(currentPipe, t);
            if (tempCount == i)
            {
                _t.Add(pos);
                tempCount += tempNum;
            }
            Gizmos_Vals[i] = pos;
        }

        // Consecutive samples are joined by lines to draw the curve.
        Vector3 tempPre = Gizmos_Vals[0];

        for (int i = 1; i < Gizmos_Vals.Length; i++)
        {
            pos = Gizmos_Vals[i];
            Gizmos.DrawLine(pos, tempPre);
            tempPre = pos;
        }


        for (int i = 0; i < _t.Count; i++)
        {

            // Each marker is a yellow wire sphere of radius 1.
            Gizmos.color = Color.yellow;
            Gizmos.DrawWireSphere(_t[i], 1);
        }
    }

    /// <summary>
    /// Evaluates a uniform Catmull-Rom spline over padded points. t from 0 to 1 is spread over
    /// Length − 3 sections, and each section uses four consecutive points and runs from the second
    /// to the third. With six points there are three sections: t 0.5 gives section 1 at u 0.5, and
    /// t 1 is clamped to section 2 at u 1, which returns that section's third point, the last
    /// waypoint.
    /// </summary>
    static Vector3 GetPointOnCurve(Vector3[] gizmoPoints, float t)
    {
        int numSections = gizmoPoints.Length - 3;
        int currPt = (int)Mathf.Floor(t * numSections);											//The index of the 1 of the corners
        int lastPt = numSections - 1;									//The index of the last corner
        currPt = currPt > lastPt ? lastPt : currPt;
        float u = t * numSections - currPt;
        Vector3 a = gizmoPoints[currPt];											//One Control point
        Vector3 b = gizmoPoints[currPt + 1];										//The second one next to it is the key to calculating the curve
        Vector3 c = gizmoPoints[currPt + 2];										//A third for the slope of the curve to bend naturally
        Vector3 d = gizmoPoints[currPt + 3];										//A 4th control point is required for Catmull-Rom Curves
        return .5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
    }

}
