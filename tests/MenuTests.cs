/*
 * Drives the flat menus by clicking named UI paths, then checks which panels show, labels and
 * prices, and the money, model, prefs and progress kept in OH.oh. The shop, bank, options and
 * level grid are covered, as is how saved options come back when the game starts again without
 * clearing prefs. Here each episode holds twenty levels: level 21 is the first round of episode 2,
 * and Test_41 is the first scene of episode 3.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void MainMenuOpensMenusGoesBackAndQuits()
	{
		Begin();
		// The avatar on the main menu is a clone of the body, and its animator must use the
		// controller held in OH.oh.menuAvatar.
		Animator avatar = Host.Find("GameUI/Main/Avatar/Body(Clone)").GetComponent<Animator>();
		Assert.Same(OH.oh.menuAvatar, avatar.runtimeAnimatorController);

		Run("click GameUI/Main/Options");
		Assert.True(Shown("GameUI/Options") && Shown("GameUI/Back"));
		Assert.False(Shown("GameUI/Main") || Shown("GameUI/Quit"));
		Run("click GameUI/Back");
		Assert.True(Shown("GameUI/Main") && Shown("GameUI/Quit"));
		Assert.False(Shown("GameUI/Options") || Shown("GameUI/Back"));

		// Escape on the main menu quits, which shows as Engine.quit.
		Run("key Escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void ShopBrowsesBuysAndUsesModels()
	{
		Begin(money: 150);
		// Browsing wraps around: one step left from the start shows Runner3, and two steps right
		// from there reach model 1, priced at 100 and not yet owned, so Use is hidden.
		Run("click GameUI/Main/Shop", "click GameUI/Shop/Left");
		Assert.True(Shown("GameUI/Shop/Stage/Runner3(Clone)"));
		Run("click GameUI/Shop/Right", "click GameUI/Shop/Right");
		Assert.Equal("100", Label("GameUI/Shop/Buy/Price"));
		Assert.False(Shown("GameUI/Shop/Use"));

		Run("click GameUI/Shop/Buy");
		Assert.Equal(50, OH.oh.money);
		Assert.Equal("50", Label("GameUI/Coins"));
		// Using the bought model stores index 1 and hides both buttons; the level later spawns it
		// as Runner2.
		Run("click GameUI/Shop/Use");
		Assert.Equal(1, OH.oh.playerModel);
		Assert.False(Shown("GameUI/Shop/Use") || Shown("GameUI/Shop/Buy"));

		// The next model costs more than the 50 left, so Buy opens the bank and spends nothing.
		Run("click GameUI/Shop/Right", "click GameUI/Shop/Buy");
		Assert.True(Shown("GameUI/Bank"));
		Assert.Equal(50, OH.oh.money);

		PlayLevel(1);
		Assert.True(Shown("Player/Runner2(Clone)"));
	}

	[Fact]
	public void BankPaysForVideoWithCooldownAndStoreDoesNotPay()
	{
		Begin();
		// With a videoDelay of 3, the timer reads 00:02 one second after the reward, and a click
		// while the button is off pays nothing.
		OH.oh.videoDelay = 3;
		// With no money, Buy on the first priced model opens the bank.
		Run("click GameUI/Main/Shop", "click GameUI/Shop/Right", "click GameUI/Shop/Buy");
		Assert.Equal("$0.99", Label("GameUI/Bank/Gold/Price"));
		Run("wait 1");
		Assert.True(Enabled("GameUI/Bank/Video"));

		Run("click GameUI/Bank/Video", "wait 1");
		Assert.Equal(50, OH.oh.money);
		Assert.False(Enabled("GameUI/Bank/Video"));
		Assert.Equal("00:02", Label("GameUI/Bank/Timer"));
		Run("click GameUI/Bank/Video", "wait 2");
		Assert.Equal(50, OH.oh.money);
		Assert.True(Enabled("GameUI/Bank/Video"));

		// The gold pack logs its product id, gold_1000, but the store pays nothing here, so money
		// stays at 50.
		Assert.Contains("gold_1000", Log("click GameUI/Bank/Gold"));
		Assert.Equal(50, OH.oh.money);
	}

	[Fact]
	public void OptionsAreSavedAndLoadedAtStart()
	{
		Begin();
		// Music toggled off saves music.value 0, the mouse slider at 0.5 saves a sensitivity of
		// 5.5, and the quality slider at 0.4 saves level 2.
		Run("click GameUI/Main/Options", "click GameUI/Options/Music", "set GameUI/Options/Mouse 0.5", "set GameUI/Options/Quality 0.4");
		Assert.Equal(0, PlayerPrefs.GetInt("music.value", 1));
		Assert.Equal(5.5f, PlayerPrefs.GetFloat("mouseSens"));
		Assert.Equal(2, PlayerPrefs.GetInt("quality"));

		// Quality is set to 5 and the engine reset without clearing prefs, so the restart must
		// bring back the music, mouse and quality values from what was saved.
		QualitySettings.SetQualityLevel(5);
		Engine.Reset();
		Host.Start(false);
		Assert.False(OH.oh.playMusic);
		Assert.Equal(5.5f, OH.oh.mouseSens);
		Assert.Equal(2, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void EpisodesLockPastProgressAndOpenTheirLevels()
	{
		// With 20 levels done, episodes 1 and 2 are open, episode 3 shows its lock, and episode 4
		// is not shown at all.
		Begin(levelDone: 20);
		Run("click GameUI/Main/Play");
		Assert.False(Shown("GameUI/Play/Episode1/Lock") || Shown("GameUI/Play/Episode2/Lock"));
		Assert.True(Shown("GameUI/Play/Episode3/Lock"));
		Assert.False(Shown("GameUI/Play/Episode4"));

		// Clicking the locked episode leaves the episode list up.
		Run("click GameUI/Play/Episode3");
		Assert.True(Shown("GameUI/Play"));
		Run("click GameUI/Play/Episode1", "click GameUI/Back", "click GameUI/Play/Episode2");
		// Round numbers start from 1 in each episode; Round1 of episode 2 is level 22, one past
		// the next level, so it is sold for 100.
		Assert.Equal("Episode 2: League", Label("GameUI/PlayLevel/Title"));
		Assert.Equal("1", Label("GameUI/PlayLevel/Grid/Round0/Number"));
		Assert.Equal("100", Label("GameUI/PlayLevel/Grid/Round1/Unlock/Price"));
	}

	[Fact]
	public void LevelsShowStarsUnlockForCoinsAndPlay()
	{
		// Scores of 1 and 0.6 give three and two stars; with two levels done, level 3 is open,
		// level 4 can be bought for 100, and level 5 stays locked without a number.
		Begin(levelDone: 2, money: 100);
		PlayerPrefs.SetFloat("levelScore1", 1);
		PlayerPrefs.SetFloat("levelScore2", 0.6f);
		Run("click GameUI/Main/Play", "click GameUI/Play/Episode1");
		Assert.Equal("star_1", Sprite("GameUI/PlayLevel/Grid/Round0/Star3"));
		Assert.Equal("star_1", Sprite("GameUI/PlayLevel/Grid/Round1/Star2"));
		Assert.Equal("star_0", Sprite("GameUI/PlayLevel/Grid/Round1/Star3"));
		Assert.False(Shown("GameUI/PlayLevel/Grid/Round2/Lock"));
		Assert.Equal("100", Label("GameUI/PlayLevel/Grid/Round3/Unlock/Price"));
		Assert.True(Shown("GameUI/PlayLevel/Grid/Round4/Lock"));
		Assert.False(Shown("GameUI/PlayLevel/Grid/Round4/Number"));

		// Buying level 4 spends the 100 coins, raises maxLevel to 3 and loads its scene, Test_4.
		Run("click GameUI/PlayLevel/Grid/Round3");
		Assert.Equal("Test_4", Application.loadedLevelName);
		Assert.Equal(0, OH.oh.money);
		Assert.Equal(3, OH.oh.maxLevel);
	}

	[Fact]
	public void LevelLockRules()
	{
		// A score below SuccessPercent locks the next level, even within progress.
		Begin(levelDone: 3);
		PlayerPrefs.SetFloat("levelScore1", 0.3f);
		Run("click GameUI/Main/Play", "click GameUI/Play/Episode1");
		Assert.True(Shown("GameUI/PlayLevel/Grid/Round1/Lock"));
		Run("click GameUI/PlayLevel/Grid/Round1");
		// Clicking a locked level stays in the menu.
		Assert.Equal("MainMenu", Application.loadedLevelName);

		// The level after next, too poor to buy, opens the bank.
		Run("click GameUI/PlayLevel/Grid/Round4");
		Assert.True(Shown("GameUI/Bank"));

		// An episode whose first level is missing stays locked.
		Begin(levelDone: 45);
		// Removing the scene of level 41 keeps episode 3 locked even with 45 levels done.
		Engine.scenes.Remove("Test_41");
		Run("click GameUI/Main/Play");
		Assert.True(Shown("GameUI/Play/Episode3/Lock"));
		Assert.False(Shown("GameUI/Play/Episode2/Lock"));
	}

	[Fact]
	public void OnlineSendsRequestAndPlaysNextLevel()
	{
		Begin(levelDone: 4);
		// Online logs a server request, and its Play loads the level after the 4 already done.
		Assert.Contains("Server request 1", Log("click GameUI/Main/Online"));
		Run("click GameUI/Online/Play");
		Assert.Equal("Test_5", Application.loadedLevelName);
	}
}
