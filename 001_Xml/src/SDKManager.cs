/*
 * Shows GMGSDK ads and turns their results into game actions, through a single SDKManager object
 * that other code reaches via the static instance. Interstitials are fired and their result is
 * ignored, while rewarded videos run a reward action only when the SDK reports AD_PLAY_COMPLETED
 * and otherwise run an optional failure action. The Windows editor skips the SDK and calls the
 * reward action directly. The latest result code and success flag are kept in fields that the SDK
 * callback updates.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SDKManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so it is null until an SDKManager has awoken, and a later SDKManager
    /// overwrites it.
    /// </summary>
    public static SDKManager instance;

    Action<bool, PushType, AdPlayResultCode,int> callback;
    /// <summary>
    /// Holds the last result code from a video-type push; other push types leave it as it was.
    /// </summary>
    public AdPlayResultCode adResType;
    /// <summary>
    /// True only after AD_PLAY_COMPLETED; every other handled result sets it back to false.
    /// </summary>
    private bool isLookSuccess;

    void Awake()
    {
        instance = this;
        // Keeps this object alive across scene loads so instance stays valid.
        DontDestroyOnLoad(this);
    }

    public void OpenScreenAdvertisement(int pos)
    {
        Debug.Log("插屏广告" + pos);
        // The result callback is empty, so nothing happens whether the ad shows or fails.
        GMGSDK.ShowAdAndVideo( pos, (success, type, resultCode, id) =>
        {

        });
    }

    public bool OnVideoGiftPackgeClick(int pos, Action callback, Action failueAct = null)
    {
        Debug.Log("视频广告" + pos);
        // Only the Windows editor takes this shortcut; every other platform goes through GMGSDK.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            callback();
            isLookSuccess = false;
            Debug.Log("pc上看鬼哦！");
            if (failueAct != null)
            {
                failueAct();
            }
        }
        else
        {

            GMGSDK.ShowAdAndVideo(pos, (success, type, resultCode, cdTm) =>
            {
                
                Debug.Log("type" + type);
                Debug.Log("resultCode" + resultCode);
                // Results for other push types change nothing, so neither action runs.
                if (type == PushType.PlayInterstitialVideo|| type == PushType.ESHowVideo)
                {
                    switch (resultCode)
                    {
                        // A finished play counts as a failure here; only AD_PLAY_COMPLETED below
                        // grants the reward.
                        case AdPlayResultCode.AD_PLAY_FINISHED:
                            adResType = resultCode;
                            isLookSuccess = false;
                            if (failueAct != null)
                            {
                                failueAct();
                            }
                            break;
                        case AdPlayResultCode.AD_PLAY_RESULT_CODE_FULL_OF_TODAY:
                        case AdPlayResultCode.AD_PLAY_FAILD:
                            adResType = resultCode;
                            isLookSuccess = false;
                            if (failueAct != null)
                            {
                                failueAct();
                            }
                            break;
                        case AdPlayResultCode.AD_PLAY_COMPLETED:
                            adResType = resultCode;
                            // The reward runs before isLookSuccess is set, so code inside the
                            // callback still sees the previous flag.
                            callback();
                            isLookSuccess = true;
                            break;
                        case AdPlayResultCode.AD_PLAY_ERROR:
                            adResType = resultCode;
                            isLookSuccess = false;
                            if (failueAct != null)
                            {
                                failueAct();
                            }
                            break;
                        case AdPlayResultCode.AD_PLAY_CACHED:
                            adResType = resultCode;
                            isLookSuccess = false;
                            if (failueAct != null)
                            {
                                failueAct();
                            }
                            break;
                        case AdPlayResultCode.READY_GERATE_SUCCESS_AD:
                            adResType = resultCode;
                            isLookSuccess = false;
                            if (failueAct != null)
                            {
                                failueAct();
                            }
                            break;
                        case AdPlayResultCode.READY_GERATE_FAILD_AD:
                            adResType = resultCode;
                            isLookSuccess = false;
                            if (failueAct != null)
                            {
                                failueAct();
                            }
                            break;
                        case AdPlayResultCode.READY_UNCONFIG_AD:
                            adResType = resultCode;
                            isLookSuccess = false;
                            if (failueAct != null)
                            {
                                failueAct();
                            }
                            break;
                    }
                }
            });
        }
        // Returns isLookSuccess as it stands when this method exits, which the SDK callback may
        // change later.
        return isLookSuccess;
    }

    public bool GetADType(PushType type) {
        // Passes the query straight to GMGSDK.hasAdType.
        return GMGSDK.hasAdType(type);
    }

}
