/*
 * Spins the object every frame about each axis listed in m_axis, at m_speed degrees per second in
 * m_space; an axis listed twice turns twice as fast. With m_isIgnoreTimeScale set, it times frames
 * with the real-time clock, so it keeps turning even when the time scale is zero.
 */
using UnityEngine;
 
public class AutoRotate : MonoBehaviour
{
    public float m_speed;
    public Axis[] m_axis;
    float m_lastFrameTime;
    public Space m_space;
    public bool m_isIgnoreTimeScale = true;
    void Start()
    {
        // Seeds the real-time clock so the first Update measures only the time since Start.
        m_lastFrameTime = Time.realtimeSinceStartup;
    }

	void Update ()
	{
		float deltaTime;

        if (m_isIgnoreTimeScale)
        {
            // Real time elapsed since the previous Update, which is unaffected by Time.timeScale.
            deltaTime = Time.realtimeSinceStartup - m_lastFrameTime;
            m_lastFrameTime = Time.realtimeSinceStartup;
        }
        else
        {
            deltaTime = Time.deltaTime;
        }
        for (int i = 0; i < m_axis.Length; i++)
        {
            if (m_axis[i] == Axis.X)
            {
                transform.Rotate(Vector3.right * m_speed * deltaTime, m_space);
            }
            else if (m_axis[i] == Axis.Y)
            {
                transform.Rotate(Vector3.up * m_speed * deltaTime, m_space);
            }
            else
            {
                // Any axis value other than X or Y ends up here and rotates about Z.
                transform.Rotate(Vector3.forward * m_speed * deltaTime, m_space);
            }
        }
        
    }

}
