/*
 * Stand-in for the Java payment class com.dorteza.PaymentSdkV2.PaymentJoy, reached through
 * AndroidJavaClass. It is a billing service that takes no money: every charge (doCharge) is answered
 * on the next frame the way the device does, by
 * UnityPlayer.UnitySendMessage("LJavaInterface", "handleResult", code), with code = ChargeResultCode.
 * ChargeResultCode is 2 (PAYMENT_FAILED, unpaid). Nothing outside tests/ changes it; only a test may
 * set it to 1 (paid). The queries answer a plain phone: music on, no more games, no operator card,
 * no pay type, no BWC code, no monthly status; the other calls do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.dorteza.PaymentSdkV2
{
    public static class PaymentJoy
    {
        public static int ChargeResultCode = 2;

        private static PaymentJoyMessenger m_messenger;

        public static void onCreate(AndroidJavaObject activity) { }
        public static void initOperator(AndroidJavaObject activity) { }
        public static void setMobileNet(AndroidJavaObject activity, bool isOpen) { }
        public static void exitGame(AndroidJavaObject activity) { }
        public static void startMoreGame(AndroidJavaObject activity) { }
        public static void checkOrderid() { }

        public static void doCharge(int chargeId)
        {
            if (m_messenger == null)
            {
                GameObject go = new GameObject("PaymentJoy");
                Object.DontDestroyOnLoad(go);
                m_messenger = go.AddComponent<PaymentJoyMessenger>();
            }
            m_messenger.codes.Add(ChargeResultCode.ToString());
        }

        public static void doCharge(int chargeId, string channel)
        {
            doCharge(chargeId);
        }

        public static bool haveMoreGame() { return false; }
        public static bool isMusicon() { return true; }
        public static string getaboutstr() { return "跑酷游戏 1.0"; }
        public static string gethelpstr() { return "点击跳跃和攻击按钮，躲开障碍，收集金币，击败怪物。"; }
        public static bool isCT() { return false; }
        public static bool isCMuser() { return false; }
        public static string getPcardType(AndroidJavaObject activity) { return ""; }
        public static string getPayType() { return ""; }
        public static string getBwcCode() { return ""; }
        public static bool getMonthlyStatus() { return false; }
    }

    /// <summary>
    /// Delivers the charge answers on the frame after the charge.
    /// </summary>
    internal class PaymentJoyMessenger : MonoBehaviour
    {
        internal List<string> codes = new List<string>();

        void Update()
        {
            string[] pending = codes.ToArray();
            codes.Clear();
            foreach (string code in pending)
            {
                com.unity3d.player.UnityPlayer.UnitySendMessage("LJavaInterface", "handleResult", code);
            }
        }
    }
}
