/*
 * Stand-in for the ad SDK (GMGSDK). An interstitial (position > 0) is shown and reported as
 * PlayInterstitialVideo / AD_PLAY_FINISHED. A rewarded video (position < 0) is played to the end and
 * reported as ESHowVideo / AD_PLAY_COMPLETED, up to VideoLimitPerDay videos a day (counted in
 * PlayerPrefs); past that it reports AD_PLAY_RESULT_CODE_FULL_OF_TODAY. A video placement has an ad
 * (hasAdType) while the day's count is under that limit.
 */
using System;
using UnityEngine;

public enum PushType
{
    PlayInterstitialVideo,
    ESHowVideo,
    Revive,
    VideoAdRole,
    PushTypeShippingDiscount,
    krp
}

public enum AdPlayResultCode
{
    AD_PLAY_FINISHED,
    AD_PLAY_FAILD,
    AD_PLAY_COMPLETED,
    AD_PLAY_ERROR,
    AD_PLAY_CACHED,
    READY_GERATE_SUCCESS_AD,
    READY_GERATE_FAILD_AD,
    READY_UNCONFIG_AD,
    AD_PLAY_RESULT_CODE_FULL_OF_TODAY
}

public static class GMGSDK
{
    public const int VideoLimitPerDay = 10;

    public static void ShowAdAndVideo(int pos, Action<bool, PushType, AdPlayResultCode, int> callback)
    {
        if (pos > 0)
        {
            callback(true, PushType.PlayInterstitialVideo, AdPlayResultCode.AD_PLAY_FINISHED, pos);
            return;
        }
        string key = TodayKey();
        int played = PlayerPrefs.GetInt(key, 0);
        if (played >= VideoLimitPerDay)
        {
            callback(false, PushType.ESHowVideo, AdPlayResultCode.AD_PLAY_RESULT_CODE_FULL_OF_TODAY, pos);
            return;
        }
        PlayerPrefs.SetInt(key, played + 1);
        callback(true, PushType.ESHowVideo, AdPlayResultCode.AD_PLAY_COMPLETED, pos);
    }

    public static bool hasAdType(PushType type)
    {
        return PlayerPrefs.GetInt(TodayKey(), 0) < VideoLimitPerDay;
    }

    static string TodayKey()
    {
        return "GMGSDK_video_" + DateTime.Now.ToString("yyyyMMdd");
    }
}
