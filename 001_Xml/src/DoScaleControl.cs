/*
 * Plays scaleAniConfig as a chain of scale tweens, one after another. Each enable restarts at step
 * 0 from initScaleV3, and each finished tween starts the next entry until the list runs out.
 */
using System;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class DoScaleControl : MonoBehaviour
{
    [Serializable]
    public class ScaleConfig
    {
        public Vector3 endScaleV3;

        public float time = 1.0f;
        public float delayTime = 5.0f;

        public bool isLoop;
        public LoopType _looptype = LoopType.Yoyo;
        public bool isUnscaled;
        public Ease ease;

    }
    private Transform ThisTF;
    private Vector3 InitLocalScaleV3;
    public Vector3 initScaleV3;
    /// <summary>
    /// Index of the config entry currently playing; it is advanced only by the OnComplete callback.
    /// </summary>
    private int scaleAniStep;
    public List<ScaleConfig> scaleAniConfig;

    void Awake()
    {
        ThisTF = transform;
        InitLocalScaleV3 = ThisTF.localScale;
    }

    void OnEnable()
    {
        scaleAniStep = 0;
        ThisTF.localScale = initScaleV3;
        // scaleAniConfig must hold at least one entry, because index 0 is read on every enable.
        SetScaleAni(scaleAniStep);
    }

    private void SetScaleAni(int index)
    {
        var tweener = ThisTF.DOScale(scaleAniConfig[index].endScaleV3, scaleAniConfig[index].time).SetDelay(scaleAniConfig[index].delayTime).
                                    SetEase(scaleAniConfig[index].ease).OnComplete(() =>
                                    {
                                        // With three entries, steps 0, 1 and 2 play and then the
                                        // chain stops. A step set to loop with -1 never completes,
                                        // so later steps do not run.
                                        scaleAniStep++;
                                        if (scaleAniStep < scaleAniConfig.Count)
                                        { 
                                            SetScaleAni(scaleAniStep);
                                        }
                                        
                                    });
        if (scaleAniConfig[index].isLoop)
        {
            tweener.SetLoops(-1, scaleAniConfig[index]._looptype);
        }
        if (scaleAniConfig[index].isUnscaled)
        {
            // That step ignores timeScale, so it keeps playing while the game is paused.
            tweener.SetUpdate(true);
        }
    }

    void OnDisable()
    {
        // Kills the running step, so re-enabling restarts the whole chain from step 0.
        ThisTF.DOKill();
    }
}
