/*
 * A pooled effect: SetTime hides it after the given seconds, which returns it to PoolManager's pool.
 */
using System.Collections;
using UnityEngine;

public class EffectRecy : MonoBehaviour
{
    public void SetTime(float time)
    {
        StartCoroutine(SetDelayRecy(time));
    }

    IEnumerator SetDelayRecy(float time)
    {
        yield return new WaitForSeconds(time);
        GameHelper.SetActiveSafely(gameObject, false);
    }
}
