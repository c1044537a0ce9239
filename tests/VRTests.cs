/*
 * Runs the VR menus and levels, where the Text and Image components of the UI kit carry labels and
 * stars, and clicks come from the gaze pointer, the mouse or the fire button. Paths to cloned
 * episode and level labels end in an index appended at each call. Here an episode holds fifteen
 * levels: episode index 1 starts at level 16, so its level index 1 loads Test_17.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VRTests : GameTest
{
	const string Episode = "UIMainMenu/Episodes/Grid/EpisodeLabel(Clone)#";
	const string Level = "UIMainMenu/Levels/Grid/LevelLabel(Clone)#";

	static string Text(string path) { return Host.Find(path).GetComponent<Text>().text; }
	static string Star(string path) { return Host.Find(path).GetComponent<Image>().sprite.name; }

	[Fact]
	public void MenusLockEpisodesShowStarsAndPlayALevel()
	{
		// With 16 levels done and level 16 scored 0.7, episode index 1 is open and index 2 closed;
		// its first level shows two of three stars, level 17 is open and level 18 closed.
		Begin(vr: true, levelDone: 16);
		PlayerPrefs.SetFloat("levelScore16", 0.7f);
		Run("click UIMainMenu/Main/Episodes");
		Assert.False(Shown(Episode + "1/Closed"));
		Assert.True(Shown(Episode + "2/Closed"));

		Run("click " + Episode + "1/Button");
		Assert.Equal("star_full", Star(Level + "0/Star2"));
		Assert.Equal("star_empty", Star(Level + "0/Star3"));
		Assert.False(Shown(Level + "1/Closed"));
		Assert.True(Shown(Level + "2/Closed"));
		Run("click " + Level + "1/Button");
		Assert.Equal("Test_17", Application.loadedLevelName);
	}

	[Fact]
	public void LevelResultsShowEndAndRestartPanels()
	{
		Begin(vr: true);
		PlayLevel(1);
		// Two seconds in, one coin is taken; by ten seconds the run ends with all five, so the
		// first button reads NEXT LEVEL and the laser pointer shows for the panel.
		Run("wait 2");
		Assert.Equal("1", Text("Player/UIGameplay/Coins"));
		Run("wait 8");
		Assert.Equal("5 gold", Text("Player/UIGameplay/EndGame/Gold"));
		Assert.Equal("star_full", Star("Player/UIGameplay/EndGame/Star3"));
		Assert.Equal("NEXT LEVEL", Text("Player/UIGameplay/EndGame/First/Text"));
		Assert.True(Shown("Player/Camera/Pointer/Laser"));
		Run("click Player/UIGameplay/EndGame/First");
		Assert.Equal("Test_2", Application.loadedLevelName);

		RunInto("Enemy");
		// Stopped on level 2 before any coin, the panel shows no star.
		Assert.Equal("STOPPED BY DEFENDER", Text("Player/UIGameplay/Restart/Title"));
		Assert.Equal("star_empty", Star("Player/UIGameplay/Restart/Star1"));
		Run("click Player/UIGameplay/Restart/Restart");
		Assert.Equal(1, OH.oh.numRestart);

		// Below 0.6 the first button retries.
		Run("move Ball 0 0 0.5", "move Player 0 0 43.5");
		Assert.Equal("RETRY", Text("Player/UIGameplay/EndGame/First/Text"));
		Run("click Player/UIGameplay/EndGame/First");
		Assert.Equal(2, OH.oh.numRestart);
		RunInto("Obstacle");
		Run("click Player/UIGameplay/Restart/Menu");
		Assert.Equal("MainMenuVR", Application.loadedLevelName);
	}

	[Fact]
	public void PointerFollowsTheHeadAndClicksByGazeOrMouse()
	{
		Begin(vr: true);
		VRcontrollerScript pointer = VRcontrollerScript.instance;
		// A gaze of 1.2 s settles on the button without firing it; 2.7 s in all opens the
		// episodes.
		Run("look UIMainMenu/Main/Episodes", "wait 1.2");
		Assert.Equal("Episodes", pointer.currentCollider.name);
		Assert.True(Shown("UIMainMenu/Main"));
		Run("wait 1.5");
		Assert.True(Shown("UIMainMenu/Episodes"));

		// A closed episode's cover takes the ray; an open one is clicked with the mouse.
		Run("look " + Episode + "1", "wait 1", "hold Mouse0 0.1");
		Assert.Equal("Closed", pointer.currentCollider.name);
		Assert.True(Shown("UIMainMenu/Episodes"));
		Run("look " + Episode + "0");
		// Looking turns the pointer to within one degree of the label.
		Assert.True(Vector3.Angle(pointer.transform.forward, Host.Find(Episode + "0").transform.position - pointer.transform.position) < 1);
		Run("hold Mouse0 0.1");
		Assert.True(Shown("UIMainMenu/Levels"));

		// A gaze resting on a button lets the action go a second after its dwell.
		Host.Find(Level + "0/Button").GetComponent<Button>().onClick = new UnityEngine.Events.UnityEvent();
		Run("look " + Level + "0", "wait 8");
		Assert.False(pointer.uiInteractive.buttonState);
	}

	[Fact]
	public void UziFiresAtTheEnemyWhileFireIsHeld()
	{
		Begin(vr: true);
		PlayLevel(1);
		// Fire held right at the start gives no bullet; after two seconds of running, half a
		// second of fire gives three to six bullets, each within two degrees of the line to the
		// enemy, and throws out shells.
		Run("hold Fire1 0.15");
		Assert.False(Shown("Bullet(Clone)"));

		Run("wait 2", "hold Fire1 0.5");
		GameObject[] bullets = Engine.objects.Where(g => g.name == "Bullet(Clone)").ToArray();
		Assert.InRange(bullets.Length, 3, 6);
		Vector3 enemy = Host.Find("Enemy").transform.position;
		Assert.All(bullets, b => Assert.True(Vector3.Angle(b.transform.forward, enemy - b.transform.position) < 2));
		Assert.True(Shown("Shell(Clone)"));
	}
}
