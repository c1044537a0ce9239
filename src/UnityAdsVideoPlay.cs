/*
 * Holds one string field, videoToPlay, which defaults to rewardedVideo.
 */
using UnityEngine;
using UnityEngine.Advertisements;

class UnityAdsVideoPlay
{
    public string videoToPlay = "rewardedVideo";
}
