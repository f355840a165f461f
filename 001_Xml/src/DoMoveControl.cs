/*
 * On each enable, snaps back to the local position captured in Awake and tweens by addLocalMoveV3
 * over time seconds after delayTime.
 */
using DG.Tweening;
using UnityEngine;

public class DoMoveControl : MonoBehaviour
{
    private Transform ThisTF;
    private Vector3 InitLocalPositionV3;
    public Vector3 addLocalMoveV3;
    public float time = 1.0f;
    public float delayTime = 5.0f;

    public bool isLoop;
    public LoopType _looptype = LoopType.Yoyo;
    public bool isUnscaled;
    public Ease ease;

    void Awake()
    {
        ThisTF = transform;
        InitLocalPositionV3 = ThisTF.localPosition;
    }

    void OnEnable()
    {
        ThisTF.localPosition = InitLocalPositionV3;


        var tweener = ThisTF.DOLocalMove(ThisTF.localPosition + addLocalMoveV3, time).SetDelay(delayTime).SetEase(ease);
        if (isLoop)
        {
            // -1 loops forever; Yoyo plays back and forth between the two positions.
            tweener.SetLoops(-1, _looptype);
        }
        if(isUnscaled)
        {
            // Runs on unscaled time, so the tween keeps moving while timeScale is 0.
            tweener.SetUpdate(true);
        }
    }

    void OnDisable()
    {
        // Kills the transform's tweens, so the next enable starts again from the start position.
        ThisTF.DOKill();
    }
}
