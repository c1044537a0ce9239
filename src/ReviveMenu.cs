/*
 * Runs the panel shown after a failed run. On enable it sets three stars from pp against
 * OH.oh.SuccessPercent, shows a localized reason, and chooses whether skipping the level is paid
 * with coins or with a video. A once-per-second timer counts down to OH.oh.nextVideoTime on the
 * video option and enables skip at zero. onSkip takes coins or shows an ad, then GotoNext saves
 * progress and loads the next level. onRestart either restarts, or shows an ad every few restarts
 * and revives from its callback, or revives directly.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;
using System;
using System.Collections.Generic;

public class ReviveMenu : Menu
{
    public UILabel label;
    public UISprite[] stars;
    public UIButton skip;
    public GameObject coins;
    public GameObject video;

    [HideInInspector]
    public float pp;
    [HideInInspector]
    public bool dead;
    public RestartReason reason;

    public string videoType = "rewardedVideo";

    public int restartLoop = 5;
    public int revardLoop = 15;

    private void Start()
    {
        InvokeRepeating("Timer" ,0 ,1);
    }

    void Timer()
    {
        if (video.activeInHierarchy)
        {
            // Seconds until a video may be offered, clamped at zero. Only minutes and seconds are
            // shown: 75 reads 01:15, and 3700 reads 01:40.
            int sec = Mathf.Max(0, OH.oh.nextVideoTime - OH.oh.currentTime);

            if (sec == 0)
            {
                skip.isEnabled = true;
            }

            TimeSpan ts = new TimeSpan(0, 0, 0, sec);
            string result =  string.Format("{0:00}:{1:00}", ts.Minutes, ts.Seconds);
            video.GetComponentInChildren<UILabel>().text = result;
        }
    }

    void OnEnable ()
    {
        float p0 = OH.oh.SuccessPercent;
        // The thresholds are 0, SuccessPercent and twice that capped at 1. With SuccessPercent 0.4
        // they are 0, 0.4 and 0.8, so pp 0.5 lights two stars and pp 0 lights none.
        float p1 = Mathf.Min(1, OH.oh.SuccessPercent*2);

        stars[0].spriteName = PlayLevelMenu.starSprite[pp > 0 ? 1 : 0];
        stars[1].spriteName = PlayLevelMenu.starSprite[pp > p0 ? 1 : 0];
        stars[2].spriteName = PlayLevelMenu.starSprite[pp > p1 ? 1 : 0];

        // A reason outside these five values leaves the label text unchanged.
        label.gameObject.SetActive(!dead);
        if (reason == RestartReason.money) {
            label.text = Localization.Get("NOT ENOUGHT GOLD");
        } else if (reason == RestartReason.enemy) {
            label.text = Localization.Get("STOPPED BY DEFENDER");
        } else if (reason == RestartReason.obstacle) {
            label.text = Localization.Get("CRASHED!");
        } else if (reason == RestartReason.sideOut) {
            label.text = Localization.Get("OUT!");
        } else if (reason == RestartReason.noball) {
            label.text = Localization.Get("NO BALL!");
        }

        bool skipForMoney = OH.oh.money >= OH.oh.skipPrice;
        // A video skip is only considered when coins can't pay, the cooldown has passed and an ad
        // for videoType is loaded.
        bool skipForVideo = !skipForMoney && OH.oh.nextVideoTime < OH.oh.currentTime && Advertisement.IsReady(videoType);
        bool passed = OH.oh.maxLevel >= GameController.levelid;
        skip.isEnabled = passed || skipForMoney || skipForVideo;

        // From here on skipForVideo only picks which option is displayed; skip.isEnabled is
        // already set. With zero money, or under 60 seconds of cooldown left, the video option
        // shows even while skip is disabled, and Timer enables skip when the countdown reaches
        // zero.
        skipForVideo |= OH.oh.money == 0;
        skipForVideo |= OH.oh.nextVideoTime < OH.oh.currentTime+60;

        // For an unpassed level exactly one of video and coins is shown; for a passed level
        // neither is.
        video.SetActive(!passed && skipForVideo);
        coins.SetActive(!passed && !skipForVideo);
    }

    public void onRevive()
    {
    }

    /// <summary>
    /// Revives whatever the ad result was, whether finished, skipped or failed.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        GameController.gameController.Revive();
    }

    private void HandleSkipResult(ShowResult result)
    {
        // Only a fully watched ad advances the level.
        if (result != ShowResult.Finished) return;
        GotoNext(GameController.levelid);
    }

    public void onSkip()
    {
        bool passed = OH.oh.maxLevel >= GameController.levelid;
        // When OH.donat is true, no coins or ad are taken before GotoNext.
        if (OH.donat)
        {
        }
        else if (coins.activeSelf)
        {
            OH.oh.money -= OH.oh.skipPrice;
        }
        else if (video.activeSelf)
        {
            // The cooldown restarts before readiness is checked. If no ad is ready, the code falls
            // through to GotoNext without one.
            OH.oh.nextVideoTime = OH.oh.currentTime + OH.oh.videoDelay;

            if (Advertisement.IsReady(videoType))
            {
                ShowOptions options = new ShowOptions { resultCallback = HandleSkipResult };
                Advertisement.Show(videoType, options);
                return;
            }

        }
        GotoNext(GameController.levelid);
    }

    void GotoNext(int levelid)
    {
        // Stores the higher of maxLevel and levelid, so the saved value never drops.
        PlayerPrefs.SetInt("levelDone", Mathf.Max(OH.oh.maxLevel, levelid));
        OH.oh.playLevel(levelid + 1);
    }

    public void onRestart()
    {
        Analytics.CustomEvent("revive", new Dictionary<string, object>
        {
            { "level", GameController.levelid }
        });

        // No-ball and money failures always restart, bypassing the ad and revive logic.
        if (reason == RestartReason.noball || reason == RestartReason.money)
        {
            GameController.gameController.Restart();
            return;
        }

        if (OH.donat)
        {
        }
        else if(OH.oh.nextVideoTime <= OH.oh.currentTime)
        {
            string video = null;
            // With the defaults 5 and 15, restarts 5, 10 and 15 show "video", because 15 is not
            // above revardLoop. Restarts 30 and 45 show "rewardedVideo", and 20 shows nothing.
            if (OH.oh.numRestart > revardLoop)
            {
                if (OH.oh.numRestart % revardLoop == 0)
                {
                    video = "rewardedVideo";
                }
            }
            else if (OH.oh.numRestart > 0 && OH.oh.numRestart % restartLoop == 0)
            {
                video = "video";
            }

            // Without a due, loaded ad, control falls through to an immediate Revive. Otherwise
            // Revive comes from HandleShowResult.
            if (!String.IsNullOrEmpty(video) && Advertisement.IsReady(video))
            {
                ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show(video, options);
                return;
            }
        }
        GameController.gameController.Revive();
    }
}
