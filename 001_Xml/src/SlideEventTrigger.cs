/*
 * Holds handlers meant to be called by UI drag events, which turn horizontal pointer movement into
 * the left and right callbacks. setMoveAction must be called first, because the handlers invoke
 * both actions without a null check. SetBeginDrag records the start x. SetDraging fires on any
 * movement and stores it in curDisplacement. SetDrag fires only when one event moves at least
 * activeValue pixels. On Android, positions come from the first touch and nothing happens unless
 * exactly one finger is down; elsewhere the mouse position is used.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class SlideEventTrigger : MonoBehaviour
{
    private Action BtnLeft;
    private Action BtnRight;

    private float LastMousePositionX;//最后的滑动所在x位置
    private float curDisplacement;

    /// <summary>
    /// Threshold in pixels that SetDrag uses for a single event.
    /// </summary>
    public int activeValue = 100;

    public void setMoveAction(Action btnleft, Action btnright)
    {
        BtnLeft = btnleft;
        BtnRight = btnright;
    }

    public void SetBeginDrag(BaseEventData baseEventData)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount == 1)
            {
                LastMousePositionX = Input.GetTouch(0).position.x;
            }
        }
        else
        {
            LastMousePositionX = Input.mousePosition.x;
        }
    }

    public void SetDraging(BaseEventData baseEventData)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount == 1)
            {
                curDisplacement = Input.GetTouch(0).position.x - LastMousePositionX;
                if (curDisplacement > 0)
                {
                    BtnLeft();
                }
                else if (curDisplacement < 0)
                {
                    BtnRight();
                }
                // Re-anchoring after each event makes the next displacement relative to this
                // event, not to where the drag began.
                LastMousePositionX = Input.GetTouch(0).position.x;
            }
        }
        else
        {
            curDisplacement = Input.mousePosition.x - LastMousePositionX;
            if (curDisplacement > 0)
            {
                BtnLeft();
            }
            else if (curDisplacement < 0)
            {
                BtnRight();
            }
            LastMousePositionX = Input.mousePosition.x;
        }
    }

    public void SetDrag(BaseEventData baseEventData)
    {
        float dis;
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount == 1)
            {
                dis = Input.GetTouch(0).position.x - LastMousePositionX;

                // With activeValue 100, moving from x 300 to 420 gives 120 and calls BtnLeft;
                // moving to 350 calls nothing but still re-anchors, so the distance must be
                // covered within one event.
                if (dis >= activeValue)
                {
                    BtnLeft();
                }
                else if (dis <= -activeValue)
                {
                    BtnRight();
                }
                LastMousePositionX = Input.GetTouch(0).position.x;
            }
        }
        else
        {
            dis = Input.mousePosition.x - LastMousePositionX;
            if (dis >= activeValue)
            {
                BtnLeft();
            }
            else if (dis <= -activeValue)
            {
                BtnRight();
            }
            LastMousePositionX = Input.mousePosition.x;
        }
    }

    /// <summary>
    /// Returns the last displacement stored by SetDraging; SetDrag does not update it.
    /// </summary>
    public float GetCurDisplaceement()
    {
        return curDisplacement;
    }

    public void PointClick(BaseEventData baseEventData)
    {

    }
}
