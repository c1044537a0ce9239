/*
 * Drives whole levels through the base class's commands (clicks, keys, waits in game time and
 * moves of named objects), then reads labels, sprites, saved prefs and the OH.oh state. Each test
 * starts from Begin with fresh prefs, so levelDone and money set the progress and the coins that
 * the menus and the revive panel see. Enemy, Obstacle and Ball are placed by hand to force a stop,
 * a crash, a lost ball or a finish at a known moment. The timings assume a level of about ten
 * seconds whose end lies near z 43.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void PlayingALevelCollectsCoinsAndSavesProgress()
	{
		Begin();
		// Round0 is the episode's first level, and its scene is Test_1; the second of waiting lets
		// the level start before the HUD is read.
		Run("click GameUI/Main/Play", "click GameUI/Play/Episode1", "click GameUI/PlayLevel/Grid/Round0", "wait 1");
		Assert.Equal("Test_1", Application.loadedLevelName);
		Assert.Equal("3", Label("HUD/Lives"));
		Assert.True(GameController.gameController.playerScript.hasBall);
		Assert.Equal(5, GameController.gameController.initialCoins);

		// With nothing in the way, the run ends by about ten seconds in; all five coins give a
		// score of 1 (5 of 5), which fills the third star and saves levelScore1, maxLevel and the
		// money.
		Run("wait 9");
		Assert.Equal("You earned 5 gold", Label("PlayUI/EndGame/Gold"));
		Assert.Equal("star_1", Sprite("HUD/Star3"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("levelScore1"));
		Assert.Equal(1, OH.oh.maxLevel);
		Assert.Equal(5, OH.oh.money);
	}

	[Fact]
	public void PauseStopsTimeResumesRestartsAndLeaves()
	{
		Begin();
		PlayLevel(1);
		Run("key Escape");
		Assert.True(Shown("PlayUI/Pause"));
		// While the pause panel is up, a second of waiting leaves the player where it was, so time
		// is stopped.
		float z = PlayerZ();
		Run("wait 1");
		Assert.Equal(z, PlayerZ());

		Run("key Escape", "wait 0.5");
		Assert.False(Shown("PlayUI/Pause"));
		Assert.True(PlayerZ() > z);

		// Restart from the pause panel counts in numRestart, brings timeScale back to 1 and puts
		// the player back behind the paused spot.
		Run("click PlayUI/PauseToggle", "click PlayUI/Pause/Restart");
		Assert.Equal(1, OH.oh.numRestart);
		Assert.Equal(1, Time.timeScale);
		Assert.True(PlayerZ() < z);
		Run("click PlayUI/PauseToggle", "click PlayUI/Pause/Menu");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void FailShowsReasonReviveRunsOnAndSkipPlaysNext()
	{
		Begin(money: 100);
		// A nextVideoTime far ahead keeps the video off, so the revive panel offers the coin skip.
		OH.oh.nextVideoTime = 100;
		PlayLevel(1);
		// An enemy at z 10 meets the player within 2.5 s, when only some coins are taken, so one
		// star of three shows.
		Run("move Enemy 0 0 10", "wait 2.5");
		Assert.Equal("STOPPED BY DEFENDER", Label("PlayUI/Revive/Reason"));
		Assert.Equal("star_1", Sprite("PlayUI/Revive/Star1"));
		Assert.Equal("star_0", Sprite("PlayUI/Revive/Star2"));

		// Restart on this panel revives in place: the run goes on from where it stopped, not from
		// the start.
		Run("click PlayUI/Revive/Restart");
		Assert.False(Shown("PlayUI/Revive"));
		float z = PlayerZ();
		Run("move Obstacle 0 0 " + (z + 2), "wait 1");
		Assert.True(PlayerZ() > z);
		Assert.Equal("CRASHED!", Label("PlayUI/Revive/Reason"));

		// The skip spends all 100 coins, marks level 1 done and loads the next scene.
		Run("click PlayUI/Revive/Skip");
		Assert.Equal(0, OH.oh.money);
		Assert.Equal(1, OH.oh.maxLevel);
		Assert.Equal("Test_2", Application.loadedLevelName);
	}

	[Fact]
	public void ReviveSkipRules()
	{
		// Exactly skipPrice coins pays for the skip while the video cools down.
		Begin(money: 100);
		// 100 lies past the minute named below, so here coins pay for the skip, not the video.
		OH.oh.nextVideoTime = 100;
		PlayLevel(1);
		RunInto("Enemy");
		Assert.True(Shown("PlayUI/Revive/Skip/Coins"));
		Assert.True(Enabled("PlayUI/Revive/Skip"));

		// Too poor, or the video ready within a minute: the video is offered, off until its
		// cooldown ends, then it pays for the skip.
		Begin(money: 50);
		// A video ready in 2 is offered with its button off; waiting 2 turns the button on.
		OH.oh.nextVideoTime = 2;
		PlayLevel(1);
		RunInto("Enemy");
		Assert.True(Shown("PlayUI/Revive/Skip/Video"));
		Assert.False(Enabled("PlayUI/Revive/Skip"));
		Run("wait 2");
		Assert.True(Enabled("PlayUI/Revive/Skip"));
		// A skipped video leaves the level as it is; only a finished one moves on to Test_2.
		Engine.adResult = ShowResult.Skipped;
		Assert.Contains("Ad shown: rewardedVideo", Log("click PlayUI/Revive/Skip"));
		Assert.Equal("Test_1", Application.loadedLevelName);
		Engine.adResult = ShowResult.Finished;
		Run("click PlayUI/Revive/Skip");
		Assert.Equal("Test_2", Application.loadedLevelName);

		// A passed level skips for free.
		Begin(levelDone: 1, money: 50);
		PlayLevel(1);
		RunInto("Enemy");
		Assert.False(Shown("PlayUI/Revive/Skip/Coins") || Shown("PlayUI/Revive/Skip/Video"));
		Run("click PlayUI/Revive/Skip");
		// The free skip takes no coins.
		Assert.Equal(50, OH.oh.money);
		Assert.Equal("Test_2", Application.loadedLevelName);
	}

	[Fact]
	public void RestartAdPacing()
	{
		Begin();
		PlayLevel(1);
		// Each count leads to a different result at the next click: 5 shows an ordinary video, 16
		// no ad, and 30 a rewarded video that also closes the panel.
		OH.oh.numRestart = 5;
		RunInto("Enemy");
		Assert.Contains("Ad shown: video", Log("click PlayUI/Revive/Restart"));

		OH.oh.numRestart = 16;
		RunInto("Obstacle");
		Assert.DoesNotContain("Ad shown", Log("click PlayUI/Revive/Restart"));

		OH.oh.numRestart = 30;
		RunInto("Enemy");
		Assert.Contains("Ad shown: rewardedVideo", Log("click PlayUI/Revive/Restart"));
		Assert.False(Shown("PlayUI/Revive"));

		// Without the ball there is no revive: the level starts again, with no ad.
		OH.oh.numRestart = 5;
		// Moving the player to z 43, near the end, leaves the ball behind.
		Run("move Player 0 0 43", "wait 0.2");
		Assert.Equal("NO BALL!", Label("PlayUI/Revive/Reason"));
		Assert.DoesNotContain("Ad shown", Log("click PlayUI/Revive/Restart"));
		// This restart sends the player back to the start.
		Assert.True(PlayerZ() < 1);
	}

	[Fact]
	public void EndOfLevelRatesDoublesCoinsExitsAndEndsTheGame()
	{
		Begin(levelDone: 2);
		PlayLevel(3);
		// Ten seconds finish level 3; Next then brings up the rate prompt, which Begin re-arms by
		// clearing OH.rateus, and Ok opens the store link before level 4 loads.
		Run("wait 10", "click PlayUI/EndGame/Next");
		Assert.True(Shown("PlayUI/RateUs"));
		Assert.Contains("Open URL: market://", Log("click PlayUI/RateUs/Ok"));
		Assert.Equal("Test_4", Application.loadedLevelName);

		// NextX2 turns Next off; the label is read half a second later, so any amount from 6 to 9
		// passes while money already holds 15, and one more second loads level 5 on its own.
		Run("wait 10", "click PlayUI/EndGame/NextX2", "wait 0.5");
		Assert.False(Enabled("PlayUI/EndGame/Next"));
		Assert.Matches(new Regex("You earned [6-9] gold"), Label("PlayUI/EndGame/Gold"));
		Assert.Equal(15, OH.oh.money);
		Run("wait 1");
		Assert.Equal("Test_5", Application.loadedLevelName);

		Run("wait 10", "click PlayUI/EndGame/Exit");
		Assert.Equal("MainMenu", Application.loadedLevelName);

		// The last level: reached at once, before the free edition's offer stops it.
		PlayLevel(45);
		Run("move Ball 0 0 0.5", "move Player 0 0 43.5");
		// On the last level, the gold label shows GAME OVER in place of the earnings and Next
		// stays off.
		Assert.Equal("GAME OVER", Label("PlayUI/EndGame/Gold"));
		Assert.False(Enabled("PlayUI/EndGame/Next"));
	}

	[Fact]
	public void FreeEditionStopsLevelsPastTheFirstEpisodeBehindTheOffer()
	{
		Begin(levelDone: 20);
		// Level 20 ends the first episode and runs freely; level 21 brings up the offer within 0.6
		// s and holds the player still, and Buy opens Scenes.FullGameUrl.
		PlayLevel(20);
		Run("wait 1");
		Assert.False(Shown("PlayUI/BuyFull"));

		PlayLevel(21);
		Run("wait 0.6");
		Assert.True(Shown("PlayUI/BuyFull"));
		float z = PlayerZ();
		Run("wait 1");
		Assert.Equal(z, PlayerZ());
		Assert.Contains(Scenes.FullGameUrl, Log("click PlayUI/BuyFull/Buy"));
	}

	[Fact]
	public void NavigatorPointsToTheBallUntilItIsHeld()
	{
		Begin();
		PlayLevel(1);
		// The run goes along +z, so a ball at x 5 lies to the player's right and the arrow turns
		// about 90 degrees.
		Run("move Ball 5 1 0", "wait 0.1");
		Assert.InRange(Host.Find("PlayUI/Navigator").transform.localRotation.eulerAngles.y, 80, 110);
		// Turned towards the ball, the player sees the arrow point straight ahead.
		Host.Find("Player").transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
		Run("move Ball 20 1 " + PlayerZ(), "wait 0.1");
		// DeltaAngle maps a yaw such as 359 to -1, so a small turn either way falls within plus or
		// minus 5.
		Assert.InRange(Mathf.DeltaAngle(0, Host.Find("PlayUI/Navigator").transform.localRotation.eulerAngles.y), -5, 5);
		// A ball moved onto the player is picked up, and the navigator hides with it.
		Run("move Ball 0 0 " + PlayerZ(), "wait 0.6");
		Assert.False(Shown("PlayUI/Navigator"));
	}

	[Fact]
	public void LevelTriggersTutorialSaltoTeleportAndTutorialKill()
	{
		Begin();
		PlayLevel(1);
		Assert.True(Shown("Tutorial/Hint1"));
		Transform cam = Host.Find("Player/Camera").transform;
		// The camera is turned 90 degrees before the hints so that, after the teleport, its yaw
		// can be checked as set back to 0.
		cam.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
		Run("wait 4");
		// After 4 s the tutorial marks show the jump step only, not the throw.
		Assert.True(Shown("RunnerInput/Jump") && Shown("RunnerInput/Mark1"));
		Assert.False(Shown("RunnerInput/Throw") || Shown("RunnerInput/Mark2"));

		// Over the next 3.5 s one salto plays, the hint closes and the player is teleported past z
		// 36.
		string log = Log("wait 3.5");
		Assert.Single(Regex.Matches(log, "Animation Salto"));
		Assert.False(Shown("Tutorial/Hint1"));
		Assert.True(PlayerZ() > 36);
		Assert.InRange(cam.rotation.eulerAngles.y, -0.1f, 0.1f);

		// The hint shows once; without the ball for 2 s the player gets it back.
		PlayLevel(1);
		Assert.False(Shown("Tutorial/Hint1"));
		Run("move Ball 10 0 0", "wait 2.5");
		Assert.True(GameController.gameController.playerScript.hasBall);

		// Stopped by the enemy, the player runs again once it is gone.
		RunInto("Enemy");
		float z = PlayerZ();
		Object.Destroy(Host.Find("Enemy"));
		Run("wait 0.5");
		Assert.True(PlayerZ() > z);
	}
}
