/*
 * Advances the particle system and its children by unscaled delta time each frame, without
 * restarting, so it keeps playing at timeScale 0.
 */
using UnityEngine;

public class ParticleUnScaledTime : MonoBehaviour
{
    private ParticleSystem ps;
    private bool unscaledTime;

    private void Awake()
    {
        ps = GetComponent<ParticleSystem>();
    }

    private void Update()
    {

        ps.Simulate(Time.unscaledDeltaTime, true, false);
    }
}
