/*
 * Measures frames per second: Update counts frames and, once more than updateInterval seconds of
 * real time have passed, divides the count by the elapsed time and restarts. For example, 31
 * frames over 0.52 s gives about 59.6.
 */
using UnityEngine;

// Calculates frames/second over each updateInterval.

public class example : MonoBehaviour {

    public float updateInterval = 0.5f;

    double lastInterval;
    int frames = 0;
    float fps;
    void Start()
    {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }

    void OnGUI()
    {
    }

    void Update()
    {
        ++frames;
        float timeNow = Time.realtimeSinceStartup;
        if (timeNow > lastInterval + updateInterval)
        {
            fps = (float)(frames / (timeNow - lastInterval));
            frames = 0;
            lastInterval = timeNow;
        }

    }
}
