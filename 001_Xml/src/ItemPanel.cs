/*
 * Horizontally scrolled item strip that tweens one element pitch (elementWidth + elementSpace) at
 * a time. Every frame it is clamped between its starting position and the point where its right
 * edge meets the viewport's right edge.
 */
using UnityEngine;
using DG.Tweening;

public class ItemPanel : MonoBehaviour
{
	public static ItemPanel instance;

	public float elementWidth;
	public float elementSpace;

	public RectTransform viewPort;
	public GameObject itemView;

	public Vector3 originPos;

	public GameObject btnLeft;
	public GameObject btnRight;

	public float moveTime = 0.3f;

	public float itemViewOffset = 5;

	private void Awake()
	{
		instance = this;
		originPos = itemView.transform.localPosition;
	}

	private void Update()
	{
		SetAdjustItemView();
	}

	public void SetBtnLeft()
	{
		float x = itemView.transform.localPosition.x;
		// Moving the strip right brings earlier items into view.
		float destposx = x + elementWidth + elementSpace;
		SetMoveItemView(destposx);
	}

	public void SetBtnRight()
	{
		float x = itemView.transform.localPosition.x;
		float destposx = x - elementWidth - elementSpace;
		SetMoveItemView(destposx);
	}

	public void SetMoveItemView(float destposx)
	{
		itemView.transform.DOLocalMoveX(destposx, moveTime).SetEase(Ease.Linear).OnComplete(delegate
		{
			SetAdjustItemView();
		});
	}

	public bool SetWhetherSlideCanMoveItemView(int itemid)
	{
		float itemX = itemView.transform.localPosition.x;
		// True only when the strip sits where item itemid is at the left edge; for example, pitch
		// 120 and itemid 3 means origin x minus 360.
		if(Mathf.Approximately(itemX, originPos.x - itemid * (elementWidth + elementSpace)))
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public void SetAdjustItemView()
	{
		// Example: origin 0, a viewport 500 wide and a strip 1000 wide give maxx -500; any x at or
		// below -495 snaps to -500 and hides the right button, and any x at or above -5 snaps to 0
		// and hides the left button.
		float maxx = originPos.x + viewPort.rect.width - itemView.GetComponent<RectTransform>().rect.width;
		if (itemView.transform.localPosition.x <= maxx + itemViewOffset)
		{
			itemView.transform.localPosition = new Vector3(maxx, itemView.transform.localPosition.y, itemView.transform.localPosition.z);
			GameHelper.SetActiveSafely(btnRight, false);
		}
		if (itemView.transform.localPosition.x >= originPos.x - itemViewOffset)
		{
			itemView.transform.localPosition = new Vector3(originPos.x, itemView.transform.localPosition.y, itemView.transform.localPosition.z);
			GameHelper.SetActiveSafely(btnLeft, false);
		}
	}

	public void SetControlItemView(int elementcount, int curselectedid)
	{
		itemView.transform.localPosition = originPos;
		// Ten elements of width 100 with spacing 20 give 10*120-20 = 1180.
		float viewWidth = (elementWidth + elementSpace) * elementcount - elementSpace;
		RectTransform itemListRect = itemView.GetComponent<RectTransform>();
		itemListRect.sizeDelta = new Vector2(viewWidth, itemListRect.rect.height);
		// For a selection of 5 or more, one tween starts per step, and the last one targets
		// curselectedid-4 pitches left; for example, 7 gives targets of 1, 2 and 3 pitches. Below
		// 5 the strip stays at its origin.
		for (int i = 0; i <= curselectedid - 5; i++)
		{
			SetMoveItemView(originPos.x - (i + 1) * (elementWidth + elementSpace));
		}
	}
}
