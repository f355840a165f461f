/*
 * Wraps a static Java payment class reached through AndroidJavaClass, exposing charging, carrier
 * checks, account flags, extra-games and help texts. On a device, most calls need mJavaClass,
 * which only initPaymentSDK, exitGame or StartMoreGame create. In the editor, the public *PC
 * fields supply the answers. A purchase records curChargeId and then calls the Java doCharge. In
 * the editor it instead reports a result to LJavaInterface.self, either through the
 * LTestPayConfirm dialog or directly through testSuccess.
 */
using System;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

/// <summary>
/// 支付sdk封装
/// </summary>
public class LPaymentSDK : MonoBehaviour
{
    // 初始化支付SDK
    private string phoneCardSymbl;
    internal void initPaymentSDK()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Creates the shared class handle. InitOperator, SetMobileNet and the device branch of
            // startPayment all use mJavaClass without a null check, so this must run first on
            // Android.
            mJavaClass = new AndroidJavaClass("com.dorteza.PaymentSdkV2.PaymentJoy");
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    mJavaClass.CallStatic("onCreate", jo);
                }
            }
        }
    }

    public void InitOperator()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    // Like onCreate, this receives the current Unity activity as its argument.
                    mJavaClass.CallStatic("initOperator", jo);
                }
            }
        }

    }

    public void SetMobileNet(bool isOpen)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    mJavaClass.CallStatic("setMobileNet", jo, isOpen);
                }
            }
        }
    }

    /// <summary>
    /// 开始计费
    /// </summary>
    /// <param name="_chargeIndex">计费ID</param>
    internal void startPayment(int _chargeIndex)
    {
        curChargeId = _chargeIndex;
        // Any run outside the editor takes the final branch, calling Java doCharge with only the
        // charge id.
        if (Application.isEditor)
        {
            if (useTestPayConfirmPC)
            {
                // Confirm maps to PAYMENT_SUCCESS (1) and cancel to PAYMENT_OPERATORE_CANCEL (4).
                // The code goes to handleResult as the string "1" or "4".
                LTestPayConfirm.Show("是否确认购买计费点:" + _chargeIndex, (bool result) =>
                {
                    string code = ((int)(result ? LPaymentResultCode.PAYMENT_SUCCESS : LPaymentResultCode.PAYMENT_OPERATORE_CANCEL)).ToString();
                    LJavaInterface.self.handleResult(code);//充值是否成功都回调起来，否则PC平台下会出现资源计费无法接受卡顿
                });
            }
            else
            {
                LJavaInterface.self.testSuccess(_chargeIndex);
            }
        }
        else
            mJavaClass.CallStatic("doCharge", _chargeIndex);
    }
    internal void exitGame()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Exit recreates the class handle itself, so it works even if initPaymentSDK never
            // ran. Other platforms simply call Application.Quit.
            mJavaClass = new AndroidJavaClass("com.dorteza.PaymentSdkV2.PaymentJoy");
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    mJavaClass.CallStatic("exitGame", jo);
                }
            }
        }
        else
        {
            Application.Quit();
        }
    }
    public bool HaveMoreGame()
    {
        try
        {
            // Returns false when there is no handle or when the Java call throws.
            if (this.mJavaClass == null)
            {
                return false;
            }
            return this.mJavaClass.CallStatic<bool>("haveMoreGame", new object[0]);
        }
        catch
        {
        }
        return false;
    }
    public void StartMoreGame()
    {
        try
        {
            // Recreates the handle like exitGame does, and ignores any exception from the Java
            // side.
            this.mJavaClass = new AndroidJavaClass("com.dorteza.PaymentSdkV2.PaymentJoy");
            using (AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    this.mJavaClass.CallStatic("startMoreGame", new object[] { activity });
                }
            }
        }
        catch
        {
            return;
        }
    }

    public bool IsOpenMusic()
    {
        // Without a handle, music is reported as on.
        if (mJavaClass == null)
        {
            return true;
        }
        return mJavaClass.CallStatic<bool>("isMusicon", new object[0]);
    }

    public string GetAbout()
    {
        // Non-Android platforms get fixed sample text, while Android without a handle gets an
        // empty string; GetHelp follows the same pattern.
        if (RuntimePlatform.Android != Application.platform)
        {
            return "这里是关于信息文本";
        }
        if (mJavaClass == null)
        {
            return "";
        }
        return mJavaClass.CallStatic<string>("getaboutstr", new object[0]);
    }
    public string GetHelp()
    {
        if (RuntimePlatform.Android != Application.platform)
        {
            return "这里是帮助信息文本";
        }
        if (mJavaClass == null)
        {
            return "";
        }
        return mJavaClass.CallStatic<string>("gethelpstr", new object[0]);
    }

    public bool IsCTCard
    {
        get
        {
            // In the editor, the inspector flag is returned. On a device, Java isCT is queried on
            // every access without caching, and the result is logged. It returns false when there
            // is no handle.
            if (Application.isEditor)
                return mIsCTCardPC;
            else if (mJavaClass != null)
            {
                bool result = mJavaClass.CallStatic<bool>("isCT");
                LLog.d(result ? "当前使用的是电信卡" : "当前使用的不是电信卡");
                return result;
            }
            return false;
        }
    }
    /// <summary>
    /// 判断是否移动用户
    /// </summary>
    public bool IsCMCard
    {
        get
        {
            if (Application.isEditor)
                return mIsCMUserPC;
            else if (mJavaClass != null)
            {
                bool result = mJavaClass.CallStatic<bool>("isCMuser");
                Debug.Log(result ? "当前使用的是移动卡" : "当前使用的不是移动卡");
                return result;
            }
            return false;
        }
    }
    /// <summary>
    /// 判断是否联通计费
    /// </summary>
    public bool IsCUCard
    {
        get
        {
            // Outside the editor, the card counts as CU only when getPcardType returned exactly
            // "CU".
            if (Application.isEditor)
                return mIsCUCardPC;
            else
                return GetPhoneCardSymbol() == "CU";
        }
    }

    private string GetPhoneCardSymbol()
    {
        if (!Application.isEditor)
        {
            // The symbol is fetched once and cached. An empty or null answer is not kept, so the
            // next access asks Java again. In the editor, the field is returned untouched.
            if (string.IsNullOrEmpty(phoneCardSymbl))
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        phoneCardSymbl = mJavaClass.CallStatic<string>("getPcardType", jo);
                    }
                }
            }
        }
        return phoneCardSymbl;
    }

    internal void StartLargePayment(int chargeId, string channel = "CHANNEL")
    {
        // On Android, the channel string is passed as a second argument. With no handle, or if the
        // Java call throws, nothing happens and no result is reported. Non-Android builds outside
        // the editor do nothing at all.
        curChargeId = chargeId;
        if (Application.platform == RuntimePlatform.Android)
        {
            if (this.mJavaClass != null)
            {
                try
                {
                    //chargeId,chargeChannel
                    //chargeChannel:CHANNEL:通道支付;MONTHLY：包月;PHONECARD：话费
                    this.mJavaClass.CallStatic("doCharge", chargeId, channel);
                }
                catch
                {
                }
            }
        }
        else if (Application.isEditor)
        {
            if (useTestPayConfirmPC)
            {
                LTestPayConfirm.Show("是否确认购买计费点:" + chargeId, (bool result) =>
                {
                    string code = ((int)(result ? LPaymentResultCode.PAYMENT_SUCCESS : LPaymentResultCode.PAYMENT_OPERATORE_CANCEL)).ToString();
                    LJavaInterface.self.handleResult(code);//充值是否成功都回调起来，否则PC平台下会出现资源计费无法接受卡顿
                });
            }
            else
            {
                LJavaInterface.self.testSuccess(chargeId);
            }
        }
    }
    internal bool HasLargeCharge()
    {
        bool hasLargeCharge;
        if (Application.isEditor)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                hasLargeCharge = true;
            }
            else
            {
                hasLargeCharge = false;
            }
        }
        else
        {
            if (this.mJavaClass != null)
            {
                try
                {
                    // The result is true when the pay type contains "CHANNEL", false for values
                    // such as "MONTHLY", and false if the call throws.
                    string payType = this.mJavaClass.CallStatic<string>("getPayType");//CHANNEL:通道支付;MONTHLY：包月;PHONECARD：话费支付
                    hasLargeCharge = payType.Contains("CHANNEL");
                }
                catch
                {
                    hasLargeCharge = false;
                }
            }
            else
            {
                hasLargeCharge = false;
            }
        }
        return hasLargeCharge;
    }

    public string BwcCode
    {
        get
        {
            // A non-empty Java answer is cached. The editor and no-handle cases return "0" without
            // caching it.
            if (!string.IsNullOrEmpty(_bwcCode)) return _bwcCode;
            if (Application.isEditor) return "0";
            if (mJavaClass == null) return "0";
            _bwcCode = mJavaClass.CallStatic<string>("getBwcCode");
            return _bwcCode;
        }
    }

    /// <summary>
    /// 是否是特殊用户（特殊用户需要屏蔽支付功能）
    /// 因为特殊用户支付成功获取不到短信后台返回的渠道订单号，所以每次购买都会失败，就会导致问题：购买了，但入库失败
    /// </summary>
    public bool IsSpecialUser
    {
        get
        {
            // The server parameter SpecialControl defaults to true. When the server sets it false,
            // no user is treated as special. Otherwise the BwcCode is trimmed before comparing, so
            // " 1\n" counts as special.
            bool hide = !LBaseData.GetServerParamB("SpecialControl", true);
            if (hide) return false;
            if (Application.isEditor) return mIsSpecialUserPC;
            return BwcCode.Trim() == "1";
        }
    }

    /// <summary>
    /// 用户没有付费，并且在后台开启了小礼包弹出界面时，
    /// 在进入游戏后手机窗口顶部弹出给用户一个礼包购买的通知，
    /// 点击通知可以直接进入到购买界面并计费，不需要先到游戏界面
    /// </summary>
    public bool NeedShowSmallGiftPush
    {
        get
        {
            // The checks run in order: the server switch (default off), then no payment so far
            // (TotalPay > 0 returns false), then the editor flag. On a device, passing the first
            // two checks is enough.
            if (!LBaseData.GetServerParamB("issamllpaypush", false)) return false;
            if (LPayment.Instance.TotalPay > 0) return false;
            if (Application.isEditor) return mNeedShowSmallGiftPushPC;
            return true;
        }
    }


    /// <summary>
    /// 现实包月状态切换按钮
    /// </summary>
    public bool MonthlyStatus
    {
        get
        {
            if (Application.isEditor) return mIsMonthlyStatusPC;
            if (mJavaClass != null)
            {
                return mJavaClass.CallStatic<bool>("getMonthlyStatus");
            }
            return false;
        }
    }

    internal void doCheck()
    {
        // Only runs on a device that already has the Java handle.
        if (Application.isEditor) return;
        if (mJavaClass == null) return;
        mJavaClass.CallStatic("checkOrderid");
    }

    /// <summary>
    /// Stays null until initPaymentSDK, exitGame or StartMoreGame assigns it.
    /// </summary>
    AndroidJavaClass mJavaClass = null;
    /// <summary>
    /// The *PC flags are read only when Application.isEditor is true.
    /// </summary>
    public bool mIsCTCardPC = false;
    public bool mIsCMUserPC = false;
    public bool mIsCUCardPC = false;
    public bool mIsSpecialUserPC = false;
    public bool mNeedShowSmallGiftPushPC = false;
    /// <summary>
    /// In the editor, this chooses between the confirm dialog and an immediate testSuccess call.
    /// </summary>
    public bool useTestPayConfirmPC = false;
    public bool mIsMonthlyStatusPC = false;

    /// <summary>
    /// Holds -1 until the first payment request.
    /// </summary>
    internal int curChargeId = -1;
    /// <summary>
    /// An empty value means the code has not yet been fetched from Java.
    /// </summary>
    string _bwcCode = "";
}
