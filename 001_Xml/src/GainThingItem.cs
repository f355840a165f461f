/*
 * Fills one reward slot with the item's sprite, a fragment badge when the item's tag is
 * "Fragment", and a name-and-count label, then pops the slot in.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GainThingItem : MonoBehaviour
{
	public Image thingImg;

	public GameObject FragmentObj;

	public Text thingInfoText;

	public void SetShowThing(int itemid, int num)
	{
		GameHelper.SetSprite(thingImg, LItemManager.Instance.GetItem(itemid).spriteName);
		if (LItemManager.Instance.GetItem(itemid).tag == "Fragment")
		{
			GameHelper.SetActiveSafely(FragmentObj, true);
		}
		else
		{
			GameHelper.SetActiveSafely(FragmentObj, false);
		}
		// A count of 5 puts "x5" straight after the name, with no space.
		thingInfoText.text = LItemManager.Instance.GetItem(itemid).name + "x" + num;
		transform.localScale = Vector3.zero;
		// SetUpdate(true) keeps the 0.3 s pop-in running even when Time.timeScale is changed.
		transform.DOScale(1f, 0.3f).SetEase(Ease.Linear).SetUpdate(true);
	}
}
