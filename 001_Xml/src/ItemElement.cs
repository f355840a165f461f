/*
 * One selectable cell in OtherUpgradePanel's item list. SetItemInfo sets its icon and marker.
 * SetSelectItem handles a tap: it enlarges and highlights this cell, restores the previously
 * highlighted cell recorded in OtherUpgradePanel.oldItemSelectedImg, and then reports indexId back
 * to the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ItemElement : MonoBehaviour
{
	public Image itemImage;
	public int indexId;

	[HideInInspector]
	public Image itemSelectedImg;
	public GameObject haveImg;
	public GameObject selectedEffect;
	public GameObject selectedLightEffect;

	private void Awake()
	{
		itemSelectedImg = GetComponent<Image>();
	}

	public void SetItemInfo(string spritename, bool ishad, int typeid)
	{
		GameHelper.SetSprite(itemImage, spritename);
		// Type 4 never shows haveImg; other types show it when ishad is false.
		if(typeid == 4)
		{
			SetShowHaveImg(false);
		}
		else
		{
			SetShowHaveImg(!ishad);
		}
	}

	public void SetSelectItem()
	{
		// When the tapped cell is already selected, an unbought item does nothing and is not
		// reported, a bought and equipped one loses its highlight, and a bought but unequipped one
		// is highlighted again.
		if (indexId == OtherUpgradePanel.instance.itemId)
		{
			if (OtherUpgradePanel.instance.SetJudgeItemIsBuied(indexId))
			{
				if (OtherUpgradePanel.instance.SetJudgeCurItemIsEquiped(indexId))
				{
					itemSelectedImg.transform.DOKill();
					transform.localScale = Vector3.one;
					GameHelper.SetSprite(itemSelectedImg, "ItemNormalBackImg");
					GameHelper.SetActiveSafely(selectedLightEffect, false);
				}
				else
				{
					// Turning the effect off and then on makes its object go through disable and
					// enable even if it was already active.
					GameHelper.SetActiveSafely(selectedEffect, false);
					GameHelper.SetActiveSafely(selectedEffect, true);
					GameHelper.SetActiveSafely(selectedLightEffect, true);
					transform.DOScale(1.3f, 0.2f).SetEase(Ease.OutBack);
					GameHelper.SetSprite(itemSelectedImg, "ItemSelectedBackImg");
					OtherUpgradePanel.instance.oldItemSelectedImg = itemSelectedImg;
				}
			}
			else
				return;
		}
		else
		{
			GameHelper.SetActiveSafely(selectedEffect, false);
			GameHelper.SetActiveSafely(selectedEffect, true);
			GameHelper.SetActiveSafely(selectedLightEffect, true);
			// Only one cell keeps the enlarged, highlighted look: the previous cell is stopped
			// mid-tween and reset to normal size and background.
			if (OtherUpgradePanel.instance.oldItemSelectedImg != null && OtherUpgradePanel.instance.oldItemSelectedImg != itemSelectedImg)
			{
				var trans = OtherUpgradePanel.instance.oldItemSelectedImg.transform;
				GameHelper.SetActiveSafely(trans.GetComponent<ItemElement>().selectedLightEffect, false);
				trans.DOKill();
				trans.localScale = Vector3.one;
				GameHelper.SetSprite(OtherUpgradePanel.instance.oldItemSelectedImg, "ItemNormalBackImg");
			}
			transform.DOScale(1.3f, 0.2f).SetEase(Ease.OutBack);
			GameHelper.SetSprite(itemSelectedImg, "ItemSelectedBackImg");
			OtherUpgradePanel.instance.oldItemSelectedImg = itemSelectedImg;
		}
		OtherUpgradePanel.instance.SetSelectItem(indexId);
	}

	public void SetShowHaveImg(bool ishad)
	{
		GameHelper.SetActiveSafely(haveImg, ishad);
	}
}
