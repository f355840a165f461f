/*
 * Only when the width-to-height ratio is within 0.1 of 800/600 (about 1.333) is the particle start
 * size replaced with startSize.
 */
using UnityEngine;

public class AdjustParticleScreen : MonoBehaviour
{
    public float startSize;

    void Start()
    {
        if (Mathf.Abs((UImgr.instance.screenWidth / UImgr.instance.screenHeigth) - (800f / 600f)) <= 0.1f)
        {
            GetComponent<ParticleSystem>().startSize = startSize;
        }
    }
}
