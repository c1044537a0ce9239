// The scenes, built as Unity would load them: every object with the fields its scripts read.
// "MainMenu" / "MainMenuVR" and the levels "Test_1" to "Test_45", one layout: a player running
// along +z past a ball, coins, a salto, a teleport and a tutorial trigger to the finish, with an
// enemy and an obstacle beside the track.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds every scene from code; Register maps scene names to these builders, and Engine runs one
/// when a queued load comes due.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Register adds Test_1 through Test_45.
	/// </summary>
	public const int Levels = 45;
	/// <summary>
	/// Given to BuyFullMenu as its urlToFull.
	/// </summary>
	public const string FullGameUrl = "market://details?id=com.example.runner.full";

	/// <summary>
	/// Prefabs made once by Assets and reused by later builds; they live under the
	/// DontDestroyOnLoad holder, so they survive scene loads.
	/// </summary>
	static GameObject levelButton, bullet, shell;

	public static void Register(bool vr)
	{
		// Cleared first so registering again in the other mode leaves only that mode's menu.
		Engine.scenes.Clear();
		// Price for the product id that OH registers with the store.
		Engine.prices["gold_1000"] = "$0.99";
		if (vr) Engine.scenes["MainMenuVR"] = MainMenuVR;
		else Engine.scenes["MainMenu"] = MainMenu;
		for (int i = 1; i <= Levels; i++)
		{
			// A fresh copy per pass: the lambdas would otherwise share the loop variable, and
			// every level would be built as 46, its value after the loop.
			int level = i;
			Engine.scenes["Test_" + i] = () => Level(level, vr);
		}
	}

	/// <summary>
	/// The parent is set before localPosition, so the position is relative to it, or to the world
	/// when parent is null; the active flag is set last.
	/// </summary>
	static GameObject Node(string name, Transform parent, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// Each component gets its own new object of that name.
	/// </summary>
	static T Add<T>(string name, Transform parent, float x = 0, float y = 0, float z = 0, bool active = true) where T : Component
	{
		return Node(name, parent, x, y, z, active).AddComponent<T>();
	}

	static UILabel Label(string name, Transform parent, string text = "")
	{
		UILabel label = Add<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	/// <summary>
	/// Star1, Star2 and Star3, one component each.
	/// </summary>
	static T[] Stars<T>(Transform parent) where T : Component
	{
		return Enumerable.Range(1, 3).Select(i => Add<T>("Star" + i, parent)).ToArray();
	}

	static UIButton Button(string name, Transform parent, EventDelegate.Callback onClick)
	{
		UIButton button = Add<UIButton>(name, parent);
		button.onClick.Add(new EventDelegate(onClick));
		return button;
	}

	/// <summary>
	/// The LockButton sits on the button's own object, with its Lock and Bg sprites as children.
	/// </summary>
	static LockButton Lock(UIButton button)
	{
		LockButton lockButton = button.gameObject.AddComponent<LockButton>();
		lockButton.clickButton = button;
		lockButton.lockSprite = Add<UISprite>("Lock", button.transform);
		lockButton.lockSprite.spriteName = "lock";
		lockButton.bgSprite = Add<UISprite>("Bg", button.transform);
		return lockButton;
	}

	/// <summary>
	/// A root object on the ground plane with a tag and a trigger capsule; Physics.Triggers fires
	/// when it overlaps a non-trigger collider, which for the default radii of 0.5 means centres
	/// under 1 apart.
	/// </summary>
	static T Trigger<T>(string name, string tag, float x, float z) where T : Component
	{
		T t = Add<T>(name, null, x, 0, z);
		t.gameObject.tag = tag;
		t.gameObject.AddComponent<CapsuleCollider>().isTrigger = true;
		return t;
	}

	/// <summary>
	/// The persistent OH and the prefabs, kept active under an inactive holder as assets are; made
	/// once.
	/// </summary>
	static void Assets()
	{
		// OH.oh is set in OH's Awake, which runs once the first builder has returned, so later
		// menu loads find it and skip the rebuild.
		if (OH.oh) return;
		// Inside the inactive holder the prefabs keep activeSelf true but are not active in the
		// hierarchy, so they get no Awake or Update, and Find and Show pass over them.
		GameObject assets = Node("Assets", null, active: false);
		Object.DontDestroyOnLoad(assets);
		// OH stays at the root, outside the holder, so it is active and wakes.
		OH oh = Add<OH>("OH", null);
		oh.menuAvatar = new RuntimeAnimatorController { name = "MenuIdle" };
		// Three shop models priced 0, 100 and 250; the first is free, so OH.HaveModel(0) is true
		// from the start. Each model carries its Animator on a Body child, where PlayerMove looks
		// with GetComponentInChildren.
		oh.shop = new[] { 0, 100, 250 }.Select((price, i) =>
		{
			GameObject model = Node("Runner" + (i + 1), assets.transform);
			Add<Animator>("Body", model.transform);
			return new OH.ShopItem { model = model, price = price };
		}).ToArray();

		// The level button template: a number label, a lock with three stars, and an Unlock node
		// holding a price label; PlayLevelMenu gets it as buttonPrefab.
		UIButton button = Add<UIButton>("LevelButton", assets.transform);
		Label("Number", button.transform);
		LockButton lockButton = Lock(button);
		lockButton.starts = Stars<UISprite>(button.transform);
		lockButton.unlocker = Node("Unlock", button.transform);
		Label("Price", lockButton.unlocker.transform);
		levelButton = button.gameObject;
		bullet = Node("Bullet", assets.transform);
		shell = Node("Shell", assets.transform);
	}

	/// <summary>
	/// Menus start inactive unless asked otherwise.
	/// </summary>
	static T Menu<T>(string name, Transform parent, bool active = false) where T : Component
	{
		return Add<T>(name, parent, active: active);
	}

	static UIToggle Toggle(string name, Transform parent, EventDelegate.Callback onChange)
	{
		UIToggle toggle = Add<UIToggle>(name, parent);
		toggle.onChange.Add(new EventDelegate(onChange));
		return toggle;
	}

	/// <summary>
	/// steps becomes numberOfSteps: the quality bar gets one per quality name, 6, and the mouse bar
	/// 0.
	/// </summary>
	static UIScrollBar Bar(string name, Transform parent, int steps, EventDelegate.Callback onChange)
	{
		UIScrollBar bar = Add<UIScrollBar>(name, parent);
		bar.numberOfSteps = steps;
		bar.onChange.Add(new EventDelegate(onChange));
		return bar;
	}

	static void MainMenu()
	{
		Assets();
		GameUI ui = Add<GameUI>("GameUI", null);
		Transform root = ui.transform;
		ui.money = Label("Coins", root);

		// Main is the one menu built active.
		MainMenu main = Menu<MainMenu>("Main", root, true);
		main.playerNode = Node("Avatar", main.transform);
		Button("Play", main.transform, main.onPlay);
		Button("Online", main.transform, main.onOnline);
		Button("Options", main.transform, main.onOptions);
		Button("Shop", main.transform, main.onShop);
		ui.main = main;
		ui.quitBtn = Button("Quit", root, main.onQuit);
		ui.closeBtn = Button("Back", root, ui.close);
		// The Back button starts hidden.
		ui.closeBtn.gameObject.SetActive(false);

		PlayMenu play = Menu<PlayMenu>("Play", root);
		// Four episode buttons share onPlay, and each gets a lock.
		play.epizodes = Enumerable.Range(1, 4).Select(i => Button("Episode" + i, play.transform, play.onPlay)).ToArray();
		foreach (UIButton episode in play.epizodes) Lock(episode);
		ui.play = play;

		PlayLevelMenu playLevel = Menu<PlayLevelMenu>("PlayLevel", root);
		playLevel.title = Label("Title", playLevel.transform);
		playLevel.grid = Add<UIGrid>("Grid", playLevel.transform);
		playLevel.buttonPrefab = levelButton.GetComponent<UIButton>();
		ui.playLevel = playLevel;

		ShopMenu shop = Menu<ShopMenu>("Shop", root);
		shop.playerNode = Node("Stage", shop.transform);
		shop.buyButton = Button("Buy", shop.transform, shop.onBuy);
		Label("Price", shop.buyButton.transform);
		shop.useButton = Button("Use", shop.transform, shop.onUse);
		Button("Left", shop.transform, shop.onLeft);
		Button("Right", shop.transform, shop.onRight);
		ui.shop = shop;

		BankMenu bank = Menu<BankMenu>("Bank", root);
		bank.goldButton = Button("Gold", bank.transform, bank.onGold);
		Label("Price", bank.goldButton.transform);
		bank.adsButton = Button("Video", bank.transform, bank.onAds);
		bank.adsAnim = bank.adsButton.gameObject.AddComponent<Animator>();
		bank.timeAds = Label("Timer", bank.transform);
		ui.bank = bank;

		OptionsMenu options = Menu<OptionsMenu>("Options", root);
		options.mouse = Bar("Mouse", options.transform, 0, options.onValidate);
		options.quality = Bar("Quality", options.transform, QualitySettings.names.Length, options.onValidate);
		options.gfx = Toggle("Gfx", options.transform, options.onValidate);
		options.fullscreen = Toggle("Fullscreen", options.transform, options.onValidate);
		options.music = Toggle("Music", options.transform, options.onValidate);
		options.sound = Toggle("Sound", options.transform, options.onValidate);
		ui.options = options;

		OnlineMenu online = Menu<OnlineMenu>("Online", root);
		Button("Play", online.transform, online.OnPlay);
		// One OnlineMenu serves both fields.
		ui.online = ui.dev_online = online;
	}

	/// <summary>
	/// Everything on the track sits on the x = 0 line the player runs along: ball at z 4, coins at
	/// 8 to 24, tutorial trigger at 20, salto at 28, teleport at 32 with its exit at 36, finish at
	/// 44.
	/// </summary>
	static void Level(int level, bool vr)
	{
		PlayerMove player = Add<PlayerMove>("Player", null);
		// The player's capsule is not a trigger, which is what lets the triggers on the track fire
		// against it.
		player.gameObject.tag = "Player";
		player.gameObject.AddComponent<CapsuleCollider>();
		GameController game = Add<GameController>("GameController", null);
		game.playerScript = player;
		// The camera rides 2 units above the player as its child.
		game.cam = Add<CameraController>("Camera", player.transform, 0, 2, 0);

		// Untagged, since PlayerMove recognises the ball by its BallBase component, not by tag.
		Trigger<BallBase>("Ball", "Untagged", 0, 4);
		// Coins at z 8, 12, 16, 20 and 24; these five Coin tags are what GameController.Start
		// counts as initialCoins.
		for (int i = 0; i < 5; i++) Trigger<CapsuleCollider>("Coin" + (i + 1), "Coin", 0, 8 + 4 * i);
		Add<TutorialTrigger>("TutorialTrigger", null, 0, 0, 20).gameObject.AddComponent<CapsuleCollider>().isTrigger = true;
		Add<TriggerSalto>("Salto", null, 0, 0, 28);
		Teleport teleport = Add<Teleport>("Teleport", null, 0, 0, 32);
		teleport.dst = Node("TeleportExit", null, 0, 0, 36).transform;
		teleport.rotate = true;
		Trigger<CapsuleCollider>("Finish", "Finish", 0, 44);
		// Enemy at x 3 and obstacle at x -3 sit 3 units off the track, beyond the 1-unit reach of
		// two 0.5 radii, so a straight run passes both; the enemy is also handed to TutorialKill.
		GameObject enemy = Trigger<CapsuleCollider>("Enemy", "Enemy", 3, 26).gameObject;
		Trigger<CapsuleCollider>("Obstacle", "Obstacle", -3, 30);

		Tutorial tutorial = Add<Tutorial>("Tutorial", null);
		// Both hints start hidden.
		tutorial.steps = new[] { Node("Hint1", tutorial.transform, active: false), Node("Hint2", tutorial.transform, active: false) };
		tutorial.onlyOnce = true;
		Add<TutorialKill>("TutorialKill", null).enemy = enemy;
		RunnerInput input = Add<RunnerInput>("RunnerInput", null);
		// Controls in order Jump, Throw, Slide, so HideControls(1) leaves only Jump; marks Mark1
		// to Mark3 start hidden.
		input.controls = new[] { "Jump", "Throw", "Slide" }.Select(n => Node(n, input.transform)).ToArray();
		input.marks = Enumerable.Range(1, 3).Select(i => Node("Mark" + i, input.transform, active: false)).ToArray();

		// VR levels get a pointer and world-space UI; the others get the NGUI screens.
		if (vr) LevelVR(player.transform, game.cam.transform);
		else LevelUI(level);
	}

	static void LevelUI(int level)
	{
		// The NGUI play screen: counters, pause toggle and navigator on its root, then each result
		// menu as an inactive child.
		PlayUI ui = Add<PlayUI>("PlayUI", null);
		Transform root = ui.transform;
		ui.live = Label("Lives", root);
		ui.money = Label("Coins", root);
		ui.pauseToggle = Toggle("PauseToggle", root, ui.onPause);
		ui.navigator = Node("Navigator", root);

		PauseMenu pause = Menu<PauseMenu>("Pause", root);
		Button("Restart", pause.transform, pause.onRestart);
		Button("Menu", pause.transform, ui.onMenu);
		ui.pause = pause;

		ReviveMenu revive = Menu<ReviveMenu>("Revive", root);
		revive.label = Label("Reason", revive.transform);
		revive.stars = Stars<UISprite>(revive.transform);
		revive.skip = Button("Skip", revive.transform, revive.onSkip);
		// Coins and Video are children of Skip, so hiding Skip hides both.
		revive.coins = Add<UISprite>("Coins", revive.skip.transform).gameObject;
		revive.video = Node("Video", revive.skip.transform);
		Label("Timer", revive.video.transform);
		Button("Restart", revive.transform, revive.onRestart);
		ui.revive = revive;

		EndGameMenu end = Menu<EndGameMenu>("EndGame", root);
		end.money = Label("Gold", end.transform);
		end.stars = Stars<UISprite>(end.transform);
		end.con = Button("Next", end.transform, end.onNext);
		end.nextX2Btn = Button("NextX2", end.transform, end.onNextReward);
		end.nextX2Btn.gameObject.AddComponent<Animator>();
		Button("Exit", end.transform, end.onExit);
		ui.endGame = end;

		RateUsMenu rate = Menu<RateUsMenu>("RateUs", root);
		Button("Ok", rate.transform, rate.onOk);
		Button("Bad", rate.transform, rate.onBad);
		Button("Close", rate.transform, rate.onClose);
		ui.rateus = rate;

		BuyFullMenu buyFull = Menu<BuyFullMenu>("BuyFull", root);
		buyFull.urlToFull = FullGameUrl;
		Button("Buy", buyFull.transform, buyFull.onClick);

		// The HUD is a separate root, beside PlayUI.
		HUD hud = Add<HUD>("HUD", null);
		hud.live = Label("Lives", hud.transform);
		hud.money = Label("Coins", hud.transform);
		hud.starts = Stars<UISprite>(hud.transform);

		// Only levels 21 to 45 get BuyFullGame, 25 levels in all.
		if (level > 20) Add<BuyFullGame>("BuyFullGame", null);
	}

	// VR: Unity UI texts, images and buttons with colliders, pressed through the VR pointer.

	static Text Text(string name, Transform parent, string text = "")
	{
		Text t = Add<Text>(name, parent);
		t.text = text;
		return t;
	}

	/// <summary>
	/// Each VR button gets a capsule so Physics.Raycast, which tests only capsule colliders, can
	/// hit it.
	/// </summary>
	static GameObject ButtonVR(string name, Transform parent, float x, float y, UnityEngine.Events.UnityAction onClick)
	{
		Button button = Add<Button>(name, parent, x, y);
		button.gameObject.AddComponent<CapsuleCollider>();
		button.onClick.AddListener(onClick);
		return button.gameObject;
	}

	/// <summary>
	/// A closed cover in front of a label, which takes the pointer's ray.
	/// </summary>
	static GameObject Closed(Transform parent)
	{
		// The cover sits 0.6 in front of the label's button; a ray from z -10 along +z enters the
		// cover's sphere at -1.1 and the button's at -0.5, so Raycast reports the nearer cover
		// rather than the button.
		GameObject closed = Node("Closed", parent, 0, 0, -0.6f);
		closed.AddComponent<CapsuleCollider>();
		return closed;
	}

	static void Pointer(Transform head)
	{
		VRcontrollerScript pointer = Add<VRcontrollerScript>("Pointer", head);
		// The pointer is mounted to the camera and acts by sight; the Laser node starts hidden.
		pointer.controlType = VRcontrollerScript.ControlType.mountedToCamera;
		pointer.actionButtonType = VRcontrollerScript.ActionButtonType.sight;
		pointer.cameraTransform = head;
		pointer.uiInteractive = pointer.gameObject.AddComponent<UILaserInteractive>();
		pointer.sightButtonPointer = Node("Sight", pointer.transform).transform;
		pointer.actionTransform = Node("Laser", pointer.transform, active: false).transform;
	}

	static void MainMenuVR()
	{
		Assets();
		Pointer(Node("Head", null).transform);
		UIMainMenu menu = Add<UIMainMenu>("UIMainMenu", null, 0, 0, 10);
		// The star sprites differ only by name.
		menu.fullStar = new Sprite { name = "star_full" };
		menu.emptyStar = new Sprite { name = "star_empty" };
		menu.mainMenu = Node("Main", menu.transform);
		ButtonVR("Episodes", menu.mainMenu.transform, 0, 0, menu.ShowEpisodesMenu);

		UIMenuEpisodes episodes = Menu<UIMenuEpisodes>("Episodes", menu.transform);
		// 3 episodes of 15 levels each cover the 45 levels.
		episodes.maxEpisodes = 3;
		episodes.episodesGridParent = Add<GridLayoutGroup>("Grid", episodes.transform, -3, 1.5f).transform;
		// The episode and level labels are inactive templates.
		UIMenuEpisodeLabel episode = Add<UIMenuEpisodeLabel>("EpisodeLabel", episodes.transform, active: false);
		episode.title = Text("Title", episode.transform);
		episode.closedGO = Closed(episode.transform);
		ButtonVR("Button", episode.transform, 0, 0, episode.Pressed);
		episodes.episodeLabelExample = episode.gameObject;
		menu.episodesMenu = episodes.gameObject;

		UIMenuLevels levels = Menu<UIMenuLevels>("Levels", menu.transform);
		levels.maxLevels = 15;
		levels.levelsGridParent = Add<GridLayoutGroup>("Grid", levels.transform, -3, 1.5f).transform;
		UIMenuLevelLabel label = Add<UIMenuLevelLabel>("LevelLabel", levels.transform, active: false);
		label.title = Text("Title", label.transform);
		label.closedGO = Closed(label.transform);
		label.stars = Stars<Image>(label.transform);
		ButtonVR("Button", label.transform, 0, 0, label.Pressed);
		levels.levelLabelExample = label.gameObject;
		menu.levelsMenu = levels.gameObject;
	}

	static void LevelVR(Transform player, Transform head)
	{
		Pointer(head);
		// The gameplay UI is a child of the player, 2 up and 3 ahead, so it moves with the run.
		UIGameplay ui = Add<UIGameplay>("UIGameplay", player, 0, 2, 3);
		ui.coinsText = Text("Coins", ui.transform, "0");

		UIEndGame end = Menu<UIEndGame>("EndGame", ui.transform);
		end.title = Text("Title", end.transform, "WELL DONE");
		end.goldText = Text("Gold", end.transform);
		end.stars = Stars<Image>(end.transform);
		end.fullStar = new Sprite { name = "star_full" };
		end.emptyStar = new Sprite { name = "star_empty" };
		end.firstButtonText = Text("Text", ButtonVR("First", end.transform, -1, -1, end.FirstButtonPressed).transform, "NEXT LEVEL");
		ButtonVR("Second", end.transform, 1, -1, end.SecondButtonPressed);
		ui.endGame = end;

		UIRestart restart = Menu<UIRestart>("Restart", ui.transform);
		restart.title = Text("Title", restart.transform);
		restart.stars = Stars<Image>(restart.transform);
		// Restart reuses the end screen's star sprites.
		restart.fullStar = end.fullStar;
		restart.emptyStar = end.emptyStar;
		ButtonVR("Restart", restart.transform, -1, -1, restart.PressedRestart);
		ButtonVR("Menu", restart.transform, 1, -1, restart.PressedMenu);
		ui.restartGame = restart;

		// The Uzi hangs off the head, so it turns with the view; its bullets and shells come from
		// the prefabs made in Assets.
		UziWeapon uzi = Add<UziWeapon>("Uzi", head, 0.3f, -0.3f, 0.5f);
		uzi.shotPoint = Node("ShotPoint", uzi.transform, 0, 0, 0.3f).transform;
		uzi.shellDropPoint = Node("ShellDrop", uzi.transform, 0.1f, 0, 0).transform;
		uzi.bulletPrefab = bullet;
		uzi.shellPrefab = shell;
		uzi.source = uzi.gameObject.AddComponent<AudioSource>();
		uzi.fireSound = new AudioClip { name = "uzi" };
		uzi.y = Node("Muzzle", uzi.transform, 0, 0, 0.4f);
	}
}
