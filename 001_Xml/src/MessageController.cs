/*
 * Toast messages: SetShowMessage shows the text in the given colour for two seconds (unscaled time)
 * on a Text under the UI root, "middle" in the centre, "top" and "bottom" above and below it, and
 * writes it to the log.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MessageController : MonoBehaviour
{
	static MessageController instance;

	public Text messageText;

	public float showTime = 2f;

	public static void SetShowMessage(string text, Color color, string anchor = "middle")
	{
		if (instance == null)
		{
			GameObject messageObj = new GameObject("MessageController");
			if (UImgr.instance != null)
			{
				messageObj.transform.SetParent(UImgr.instance.transform, false);
			}
			instance = messageObj.AddComponent<MessageController>();
			instance.messageText = messageObj.AddComponent<Text>();
		}
		Debug.Log("Message: " + text);
		GameHelper.SetActiveSafely(instance.gameObject, true);
		instance.messageText.text = text;
		instance.messageText.color = color;
		float y = anchor == "top" ? 200f : anchor == "bottom" ? -200f : 0f;
		instance.transform.localPosition = new Vector3(0, y, -2000);
		instance.StopCoroutine("SetDelayHide");
		instance.StartCoroutine("SetDelayHide");
	}

	IEnumerator SetDelayHide()
	{
		float temptime = Time.unscaledTime + showTime;
		while (Time.unscaledTime < temptime)
		{
			yield return null;
		}
		GameHelper.SetActiveSafely(gameObject, false);
	}
}
