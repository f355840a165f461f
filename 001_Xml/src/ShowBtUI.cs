/*
 * The channel's buy-button style: loose UI shows the price with the loose button image, strict UI a
 * plain buy button. The switch comes from the server parameter "isLooseUI" (the serialized value
 * when the server has none); a special user (the payment SDK decides) is flagged on UImgr.
 */
using UnityEngine;

public class ShowBtUI : MonoBehaviour
{
	public static ShowBtUI instance;

	public bool isLooseUI = true;

	void Awake()
	{
		instance = this;
	}

	public void GetShowBtUIParam()
	{
		isLooseUI = LBaseData.GetServerParamB("isLooseUI", isLooseUI);
	}

	public void SetIsSpecialUser()
	{
		UImgr.instance.isSpecialUser = LPayment.Instance.paySDK.IsSpecialUser;
	}

	public void SetJudgeIsLooseUI(bool isloose, GameObject strictObj, GameObject looseObj)
	{
		GameHelper.SetActiveSafely(strictObj, !isloose);
		GameHelper.SetActiveSafely(looseObj, isloose);
	}
}
