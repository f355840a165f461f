/*
 * Sets draw order once at Start. For UI, it ensures a Canvas that overrides sorting with
 * sortingOrder set to order; otherwise, it sets sortingOrder on every active Renderer in this
 * object and its children.
 */
using UnityEngine;

public class UiDepth : MonoBehaviour
{
    public int order;
    public bool isUI = true;

    void Start()
    {
        if (isUI)
        {
            Canvas c = GetComponent<Canvas>();
            if(c == null)
            {
                c = gameObject.AddComponent<Canvas>();
            }
            c.overrideSorting = true;
            c.sortingOrder = order;
        }
        else
        {
            Renderer[] rens = GetComponentsInChildren<Renderer>();
            for (int i = 0; i < rens.Length; i++)
            {
                rens[i].sortingOrder = order;
            }
        }
    }
}
