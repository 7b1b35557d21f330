/*
 * Builds the main menu and game play scenes out of code objects and fills in every field their
 * scripts read, then registers each builder with Host under its scene name. Small helpers each
 * create an object and add one kind of part: Obj parents and places it, Ui adds a RectTransform,
 * and Label, Btn, Bar, Box and Sound build on those. Templates for copies hang under an inactive
 * root named Prefabs. Each template is itself active, so a copy made from it, which has no parent,
 * is active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game's two scenes in code, as the Unity editor's scene files would hold them: every
/// object, prefab and inspector value that the scripts read. Art and sound are blank placeholders.
/// </summary>
public static class Scenes
{
	public const string MainMenu = "Main Menu", GamePlay = "Game Play";

	public static void Register()
	{
		Host.AddScene(MainMenu, BuildMainMenu);
		Host.AddScene(GamePlay, BuildGamePlay);
	}

	/// <summary>
	/// The parent is set before localPosition, so the position is relative to the parent: a
	/// platform's Spwan Point at (0, 0, 250) sits 250 units along that platform.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, Vector3 position = default(Vector3), bool active = true)
	{
		GameObject go = new GameObject(name);
		go.SetActive(active);
		if (parent != null)
			go.transform.parent = parent;
		go.transform.localPosition = position;
		return go;
	}

	// A UI object: the canvas, panels, labels and buttons all sit under a root named "Canvas".
	static GameObject Ui(string name, Transform parent, bool active = true)
	{
		// Program.Screen lists an object only when the transform of its root is a RectTransform,
		// so the Canvas root and everything under it are made here.
		GameObject go = Obj(name, parent, default(Vector3), active);
		go.AddComponent<RectTransform>();
		return go;
	}

	static Text Label(string name, Transform parent, string text = "", bool active = true)
	{
		Text t = Ui(name, parent, active).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static GameObject Btn(string name, Transform parent, UnityAction onClick)
	{
		GameObject go = Ui(name, parent);
		go.AddComponent<Button>().onClick.AddListener(onClick);
		return go;
	}

	static Image Bar(string name, Transform parent)
	{
		// The bar object starts inactive and holds a label named after it and a fill Image with no
		// sprite; the Image is returned, and callers reach the bar through transform.parent.
		GameObject bar = Ui(name, parent, false);
		Label(name + " Label", bar.transform, name);
		return Ui(name + " Fill", bar.transform).AddComponent<Image>();
	}

	static BoxCollider Box(GameObject go, Vector3 size, Vector3 center, bool trigger = true, string tag = null)
	{
		// Callers pass half the height as the center's y, so a box of height 4 centered at y = 2
		// spans 0 to 4 above the object's origin.
		BoxCollider b = go.AddComponent<BoxCollider>();
		b.size = size;
		b.center = center;
		b.isTrigger = trigger;
		// A null tag leaves the object's current tag unchanged.
		if (tag != null)
			go.tag = tag;
		return b;
	}

	static AudioSource Sound(GameObject go, string clip)
	{
		AudioSource s = go.AddComponent<AudioSource>();
		s.clip = Clip(clip);
		return s;
	}

	/// <summary>
	/// Clips and materials are blank and carry only a name; the material has no shader.
	/// </summary>
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	static Material Mat(string name) { return new Material((Shader)null) { name = name }; }

	// The sound manager that both scenes hold; the copy in a later scene destroys itself.
	static void AddSoundManager()
	{
		GameObject go = Obj("SoundManager");
		go.tag = "SoundManager";
		SoundManager sm = go.AddComponent<SoundManager>();
		sm.BGM = Sound(Obj("BGM", go.transform), "bgm");
		sm.oneshot = Sound(Obj("One Shot", go.transform), "");
		sm.otherLoop = Sound(Obj("Other Loop", go.transform), "");
		sm.bgm = Clip("bgm");
		sm.bikeRun = Clip("bikeRun");
		sm._buttonClickSound = Clip("buttonClick");
		sm._deathSound = Clip("death");
		sm._objectPickUp = Clip("objectPickUp");
		sm._coinsPickIp = Clip("coinsPickUp");
		sm._SlideSound = Clip("slideSound");
		sm._jumpSound = Clip("jump");
		sm._highScoreSound = Clip("highScore");
		sm._hitCar = Clip("hitCar");
		sm._Running = Clip("running");
		sm._Slide = Clip("slide");
		sm.unicornPowerUpSound = Clip("unicornPowerUp");
	}

	static GameObject MainCamera(Vector3 position)
	{
		// The MainCamera tag is what Camera.main looks up, and Program.Screen reads Camera.main.
		GameObject cam = Obj("Main Camera", null, position);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		return cam;
	}

	static void BuildMainMenu()
	{
		// The kept manager object: saved stats, analytics, store and leaderboard.
		GameObject manager = Obj("Game Manager New");
		// Stats and analytics sit on the same object as GameManagerNew, so they are kept with it
		// across scene loads.
		GameManagerNew gmn = manager.AddComponent<GameManagerNew>();
		gmn.gameStats = manager.AddComponent<GameStats>();
		gmn.googleAnalytics = manager.AddComponent<GoogleAnalyticsV4>();
		InAppPurchases iap = manager.AddComponent<InAppPurchases>();
		// Each product id pairs with an amount that InAppPurchases adds when the store answers
		// paid: coins_pack_2 adds 5000 coins.
		iap.removeAdsId = "remove_ads";
		iap.coinsPack1Id = "coins_pack_1";
		iap.coinsPack2Id = "coins_pack_2";
		iap.coinsPack3Id = "coins_pack_3";
		iap.coinsPack1Amount = 1000;
		iap.coinsPack2Amount = 5000;
		iap.coinsPack3Amount = 10000;
		manager.AddComponent<GoogleGameCenter>().leaderboardId = "high_scores";
		AddSoundManager();

		Transform prefabs = Obj("Prefabs", null, default(Vector3), false).transform;
		Material playerMaterial = Mat("Player");
		GameObject girl = Obj("Main Menu Girl", prefabs);
		girl.AddComponent<MeshRenderer>().sharedMaterial = playerMaterial;
		GameObject characterPanel = Ui("Character Select Panel", prefabs);
		Label("Characters Title", characterPanel.transform, "Characters");

		GameObject cam = MainCamera(new Vector3(0, 3, -8));
		Transform canvas = Ui("Canvas", null).transform;
		GameObject mainCanvas = Ui("Main Canvas", canvas);
		GameObject items = Ui("Main Items", mainCanvas.transform);
		GameObject screenObj = Obj("Main Menu Screen");
		MainMenuScreen menu = screenObj.AddComponent<MainMenuScreen>();
		menu.gamestats = screenObj.AddComponent<GameStats>();
		menu.mainMenuGirl1 = girl;
		menu.CurrentPlayerActive = playerMaterial;
		menu.Colors = new List<Texture> { new Texture { name = "Skin 1" }, new Texture { name = "Skin 2" }, new Texture { name = "Skin 3" } };
		menu.animCamera = cam;
		menu.mainitmes = items;
		menu.mainCanvasPannel = mainCanvas;
		menu.characterSelectPanel = characterPanel;
		menu.highScoretext = Label("High Score", items.transform);
		menu.playBtn = Btn("Play", items.transform, menu.PlayButtonClicked);
		menu._SoundOnSprite = new Sprite { name = "Sound On" };
		menu._SoundOffSprite = new Sprite { name = "Sound Off" };
		// The Sound button also carries the Image whose sprite shows the sound state; it starts on
		// the Sound On sprite, so Screen prints "Sound [button]: Sound On".
		GameObject sound = Btn("Sound", items.transform, menu.Sound);
		menu._SoundImage = sound.AddComponent<Image>();
		menu._SoundImage.sprite = menu._SoundOnSprite;
		Btn("Menu", items.transform, menu.MenuBtnCallBack);
		Btn("Characters", items.transform, menu.CharacterSelectCallBack);
		Btn("Free Coins", items.transform, menu.RewardedBtnClick);
		// The order here fixes each button's slot in the loop below.
		GameObject[] slid = {
			Btn("Like", items.transform, menu.LikeBtnCallBack),
			Btn("More Games", items.transform, menu.MoreGamesBtnCallBack),
			Btn("Remove Ads", items.transform, menu.RemoveAdsCallBack),
			Btn("Leaderboard", items.transform, menu.LeaderBordCall)
		};
		Btn("Coins Pack 1", items.transform, menu.CoinsPack1CallBack);
		Btn("Coins Pack 2", items.transform, menu.CoinsPack2CallBack);
		Btn("Coins Pack 3", items.transform, menu.CoinsPack3CallBack);
		// The Menu button slides these out to the side and back.
		menu.btns = new TransitionMove[slid.Length];
		for (int i = 0; i < slid.Length; i++) {
			TransitionMove move = slid[i].AddComponent<TransitionMove>();
			// Each slot sits 100 px above the one before: Remove Ads, at i = 2, goes between
			// (-400, 200) and (0, 200) over 0.3 s with easing.
			move.from = new Vector2(-400, 100 * i);
			move.to = new Vector2(0, 100 * i);
			move.duration = 0.3f;
			move.runOnStart = false;
			move.oneTime = false;
			move.easing = EaseType.EaseOutQuad;
			// Each button is placed at its from point at build time, 400 px left of its to point.
			slid[i].GetComponent<RectTransform>().anchoredPosition = move.from;
			menu.btns[i] = move;
		}
		// The popup hangs straight off the canvas root and starts hidden.
		menu.videoAdsPopUp = Label("Video Not Available", canvas, "No video available", false).gameObject;
	}

	// An obstacle from a pool: a trigger with its tag, and a child that hands it back once passed.
	static GameObject Pooled(string name, Transform prefabs, string tag, Vector3 size)
	{
		// The obstacle box sits on the floor, and the Destroy Point child is at half the length
		// along local z, which is 12 for a train 24 long.
		GameObject go = Obj(name, prefabs);
		Box(go, size, new Vector3(0, size.y / 2, 0), true, tag);
		Obj("Destroy Point", go.transform, new Vector3(0, 0, size.z / 2)).AddComponent<DestroyObstacle>();
		return go;
	}

	static ObjectPooling Pool(string name, Transform parent, params GameObject[] prefabs)
	{
		ObjectPooling pool = Obj(name, parent).AddComponent<ObjectPooling>();
		// Each pool here gets a single template.
		pool.objectToPool = prefabs;
		return pool;
	}

	static GameObject Train(string name, Transform prefabs)
	{
		GameObject train = Pooled(name, prefabs, "Train", new Vector3(3, 4, 24));
		// Side colliders bounce a player changing lanes into the train back to its lane.
		Box(Obj("Left Side", train.transform, new Vector3(-1.9f, 0, 0)), new Vector3(0.6f, 4, 24), new Vector3(0, 2, 0), true, "Side Collider");
		// The side boxes are 0.6 wide at x = ±1.9, so they span 1.6 to 2.2 from the center, just
		// outside the train's half-width of 1.5.
		Box(Obj("Right Side", train.transform, new Vector3(1.9f, 0, 0)), new Vector3(0.6f, 4, 24), new Vector3(0, 2, 0), true, "Side Collider");
		return train;
	}

	static GameObject Block(string name, Transform prefabs, ItemType[] left, ItemType[] center, ItemType[] right)
	{
		GameObject block = Obj(name, prefabs);
		// Each block holds one item array per lane, and every block built below uses arrays four
		// entries long.
		BlockScript script = block.AddComponent<BlockScript>();
		script.leftLaneItem = left;
		script.centerLaneItem = center;
		script.rightLaneItem = right;
		block.AddComponent<GenerateCoinsInBlock>();
		return block;
	}

	/// <summary>
	/// One-letter aliases keep the block rows below readable.
	/// </summary>
	const ItemType E = ItemType.Empty, T = ItemType.Train, S = ItemType.SlantTrain, B = ItemType.Barigade, C = ItemType.Coin;

	static void BuildGamePlay()
	{
		AddSoundManager();
		Transform prefabs = Obj("Prefabs", null, default(Vector3), false).transform;
		Material track = Mat("Track");

		// Player: controller and scripts, the model with its animations, jetpack, shield, particles
		// and the trigger that a magnet pulls coins with.
		GameObject player = Obj("Player");
		player.tag = "Player";
		CharacterController controller = player.AddComponent<CharacterController>();
		// The controller's center is raised 1 unit above the player's origin.
		controller.center = new Vector3(0, 1, 0);
		PlayerScript ps = player.AddComponent<PlayerScript>();
		ps.controller = controller;
		player.AddComponent<PlayerPowerManager>();
		PlayerCollisionDetector detector = player.AddComponent<PlayerCollisionDetector>();
		// The collision detector and the player script share this one controller.
		detector.playerColliderTriger = controller;
		player.AddComponent<SwipeControl>();
		player.AddComponent<UpperCoinsScript>();
		GameObject model = Obj("Model", player.transform);
		model.AddComponent<Animation>();
		model.AddComponent<PlayerAnimationController>();
		ps.playerFBX = model;
		// The model is both the main body and the only entry in players.
		ps.players = new[] { model };
		ps.jetPackObject = Obj("Jetpack", player.transform);
		ps.magnetObject = Obj("Magnet", player.transform);
		detector.coinPfx = Obj("Coin Particle", player.transform).AddComponent<ParticleEmitter>();
		// The coin collector box spans x -7 to 7, covering all three lanes at -4, 0 and 4, and z
		// -5 to 25 around the player, mostly ahead.
		Box(Obj("Coin Collector", player.transform), new Vector3(14, 6, 30), new Vector3(0, 1, 10), true, "CoinCollector");
		// The shield and the save particle start hidden; GameManager gets both further down.
		GameObject shield = Obj("Shield", player.transform, default(Vector3), false);
		GameObject saveParticle = Obj("Save Particle", player.transform, default(Vector3), false);

		// The camera starts 6 units up and 12 behind, and follows the player's transform.
		GameObject cam = MainCamera(new Vector3(0, 6, -12));
		CameraFollowScript follow = cam.AddComponent<CameraFollowScript>();
		follow.target = player.transform;

		GameObject sfx = Obj("Sound Fx Manager");
		SoundFxManager fx = sfx.AddComponent<SoundFxManager>();
		// All four sources sit on the manager object itself, each with its own clip.
		fx.gameMusic = Sound(sfx, "gameMusic");
		fx.coinCollectSound = Sound(sfx, "coinCollect");
		fx.jumpSound = Sound(sfx, "jump");
		fx.buttonTapSound = Sound(sfx, "buttonTap");

		// HUD and panels.
		Transform canvas = Ui("Canvas", null).transform;
		GameObject gmObj = Obj("Game Manager");
		GameManager gm = gmObj.AddComponent<GameManager>();
		GamePlayGUI gui = Obj("Game Play GUI").AddComponent<GamePlayGUI>();
		Timer timer = Obj("Timer").AddComponent<Timer>();
		GameObject hud = Ui("HUD", canvas);
		gui.hud = hud;
		gui.scoreText = Label("Score", hud.transform, "0");
		gui.coinText = Label("Coins", hud.transform, "0");
		// The Pause button calls straight into the GameManager made just above.
		Btn("Pause", hud.transform, gm.PauseCallBack);
		gm.highScoreText = Label("New High Score", hud.transform, "New High Score", false).gameObject;
		gm.text2x = Label("2x Text", hud.transform, "2x Coins", false).gameObject;
		gm.magnetText = Label("Magnet Text", hud.transform, "Magnet", false).gameObject;
		// The bar index order is magnet, shield, double coins, jetpack, and the three arrays share
		// it. fillBar[i] is the fill Image, powerUp[i] is its hidden bar, and barPos[i] is a point
		// at y = -60 * i, so 0, -60, -120 and -180.
		string[] bars = { "Magnet Bar", "Shield Bar", "Double Coins Bar", "Jetpack Bar" };
		gm.fillBar = new Image[4];
		gm.powerUp = new GameObject[4];
		gm.barPos = new Transform[4];
		for (int i = 0; i < 4; i++) {
			gm.fillBar[i] = Bar(bars[i], hud.transform);
			gm.powerUp[i] = gm.fillBar[i].transform.parent.gameObject;
			gm.barPos[i] = Obj("Bar Pos " + i, hud.transform, new Vector3(0, -60 * i, 0)).transform;
		}

		// The pause and game over panels both hold a button named Home; both panels start hidden,
		// so a click finds only the one whose panel is shown.
		GameObject pause = Ui("Pause Panel", canvas, false);
		Btn("Resume", pause.transform, gm.ResumeCallBack);
		Btn("Home", pause.transform, gm.HomeCallBack);

		GameObject saveMe = Ui("Revive Panel", canvas, false);
		gm.saveCoinText = Label("Revive Price", saveMe.transform);
		gm.timerText = Label("Revive Countdown", saveMe.transform);
		Btn("Save Me", saveMe.transform, gm.SaveCallBack);
		Btn("Save Me Video", saveMe.transform, gm.RewardedBtnClick);
		gm.notEnoughCoin = Label("Not Enough Coins", saveMe.transform, "Not enough coins", false).gameObject;

		GameObject over = Ui("Game Over Panel", canvas, false);
		gm.score = Label("Final Score", over.transform);
		gm.highScoretext = Label("Best Score", over.transform);
		// coinsNumber mixes panels: entry 0 is on the game over panel and entry 1 on the revive
		// panel.
		gm.coinsNumber = new[] { Label("Total Coins", over.transform), Label("Revive Coins", saveMe.transform) };
		Btn("Restart", over.transform, gm.ReStart);
		Btn("Home", over.transform, gm.HomeCallBack);
		gm.Coin2XBtn = Btn("Double Coins", over.transform, gui.RewardedBtnClick2xCoin);
		Btn("Free Coins", over.transform, timer.RewardedBtnClick);

		GameObject best = Ui("High Score Panel", canvas, false);
		gm.bestScoreShow = Label("New Best", best.transform);
		GameObject rate = Ui("Rate Us", canvas, false);
		Label("Rate Question", rate.transform, "Enjoying the game? Rate us!");
		Btn("Rate Yes", rate.transform, gm.rateUsYesCallBack);
		Btn("Rate No", rate.transform, gm.rateUsNoCallBack);
		GameObject videoPopUp = Label("Video Not Available", canvas, "No video available", false).gameObject;

		gm.gameStats = gmObj.AddComponent<GameStats>();
		gm.pausePanel = pause;
		gm.gameOverPanel = over;
		gm.saveMePanel = saveMe;
		gm.highestScorePannel = best;
		gm.rateUsPop = rate;
		// The game manager, the GUI and the timer share one hidden popup.
		gm.videoAdsPopUp = gui.videoAdsPopUp = timer.videoAdsPopUp = videoPopUp;
		// doubleCoinsImage and text2x are the same object.
		gm.doubleCoinsImage = gm.text2x;
		gm.superPowerShield = shield;
		gm.playerSaveParticle = saveParticle;
		gm.player = gm.player3 = player;
		gm.mainCamera = cam;
		gm.mat2 = new[] { track };
		gm.bestScoreCharacters = new GameObject[0];
		gm.playerStartSpeed = 30;
		// These are the lanes' x positions; Program.Ahead matches each object to the nearest of
		// them.
		gm.lanePositions = new[] { -4f, 0f, 4f };
		gm.numberOfUpperCoins = 30;
		gm.platformCurveAmount = new Vector4(0, -0.002f, 0, 0);
		// The five revive prices rise 100, 200, 400, 800, 1000.
		gm.firstTimeSaveCoins = 100;
		gm.SecondTimeSaveCoins = 200;
		gm.ThirdTimeSaveCoins = 400;
		gm.fourTimeSaveCoins = 800;
		gm.fiveTimeSaveCoins = 1000;

		timer.Player = player;
		timer.hud = hud;
		timer.mainCamera = cam;
		timer.timerText = Label("Start Countdown", canvas, "", false);
		// The timer drives fillBar[3], the jetpack bar's fill.
		timer.barfill = gm.fillBar[3];

		// Track: platforms chained by their "Spwan Point", blocks of obstacles and coins, pools.
		GameObject[] platforms = new GameObject[4];
		// There are four platform templates, each with a Spwan Point and a Destroy Point, both at
		// local z = 250.
		for (int i = 0; i < platforms.Length; i++) {
			GameObject p = Obj("Platform " + (i + 1), prefabs);
			p.AddComponent<MeshRenderer>().sharedMaterial = track;
			p.AddComponent<SetShaderOffsets>();
			Obj("Spwan Point", p.transform, new Vector3(0, 0, 250));
			Obj("Destroy Point", p.transform, new Vector3(0, 0, 250)).AddComponent<DestroyPointOnPlatform>();
			platforms[i] = p;
		}
		PlatformManager pm = Obj("Platform Manager").AddComponent<PlatformManager>();
		pm.platform = platforms;

		BlockManager bm = Obj("Block Manager").AddComponent<BlockManager>();
		// The first block holds only coins and gaps, with no trains or barriers.
		bm.firstBlock = Block("First Block", prefabs, new[] { C, E, C, E }, new[] { C, C, E, C }, new[] { E, C, E, C });
		// The rows are the left, center and right lanes: in Block 2 the center lane is T, T, T, E.
		bm.blockPrefabs = new[] {
			Block("Block 1", prefabs, new[] { T, T, E, C }, new[] { E, C, B, E }, new[] { S, E, E, B }),
			Block("Block 2", prefabs, new[] { B, E, C, E }, new[] { T, T, T, E }, new[] { C, E, B, S }),
			Block("Block 3", prefabs, new[] { E, E, C, C }, new[] { E, B, E, C }, new[] { T, E, C, E })
		};

		GameObject coin = Obj("Coin", prefabs);
		// The coin's box spans 0 to 2 in height, and its Destroy Point child sits at the coin's
		// origin.
		Box(coin, new Vector3(1.5f, 2, 1.5f), new Vector3(0, 1, 0), true, "Coin");
		coin.AddComponent<Coin>();
		coin.AddComponent<CoinScript>().coinRenderer = coin;
		Obj("Destroy Point", coin.transform).AddComponent<DestroyObstacle>();
		Transform pools = Obj("Object Pooling Manager").transform;
		ObjectPoolingManager opm = pools.gameObject.AddComponent<ObjectPoolingManager>();
		opm.coinPool = Pool("Coin Pool", pools, coin);
		opm.redTrainPool = Pool("Red Train Pool", pools, Train("Red Train", prefabs));
		opm.greenTrainPool = Pool("Green Train Pool", pools, Train("Green Train", prefabs));
		// The slant train is only 3 high and shares the Train tag, so Program.Ahead reports it as
		// Train.
		opm.slantTrainPool = Pool("Slant Train Pool", pools, Pooled("Slant Train", prefabs, "Train", new Vector3(3, 3, 24)));
		// The barriers are 1 deep; the small one is 1 high and the large one 3.
		opm.smallBarigadePool = Pool("Small Barigade Pool", pools, Pooled("Small Barigade", prefabs, "SmallBarigade", new Vector3(3, 1, 1)));
		opm.largeBarigadePool = Pool("Large Barigade Pool", pools, Pooled("Large Barigade", prefabs, "LargeBarigade", new Vector3(3, 3, 1)));

		// Power-ups, each removed by its DestroyPowerUp child once passed.
		string[] powers = { "MagnetPower", "JatPackPower", "DoubleCoin", "SuperPower" };
		PowerUpGenerator generator = Obj("Power Up Generator").AddComponent<PowerUpGenerator>();
		generator.powerUps = new GameObject[powers.Length];
		// Each power-up's name and tag are the same string, one of the tags Program.Ahead lists,
		// and its box spans -0.5 to 3.5 in height.
		for (int i = 0; i < powers.Length; i++) {
			GameObject power = Obj(powers[i], prefabs);
			Box(power, new Vector3(2, 4, 2), new Vector3(0, 1.5f, 0), true, powers[i]);
			Obj("Destroy Power Up", power.transform).AddComponent<DestroyPowerUp>();
			generator.powerUps[i] = power;
		}
	}
}
