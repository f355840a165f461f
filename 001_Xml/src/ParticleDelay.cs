/*
 * Copies m_delayTime into m_preDelay once at Start; it also runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ParticleDelay : MonoBehaviour
{
    public float m_delayTime;
    private float m_preDelay = -1;

    void Start()
    {
        m_preDelay = m_delayTime;
    }

    void Update()
    {

    }
}
