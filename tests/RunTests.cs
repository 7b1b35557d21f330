/*
 * Covers the running itself: start state, score and camera follow, platform chaining and
 * recycling, swipes and lane limits, and coin pickup. It also covers obstacle rules with and
 * without powers, object pools and forced block order. Input comes from Program.Swipe or from
 * Drag, which feeds raw mouse positions over two frames. Objects are placed in front of the player
 * with Ahead and met by running simulated time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : SceneTestBase
{
	static ObjectPoolingManager Pools { get { return ObjectPoolingManager.instance; } }

	/// <summary>
	/// Drag presses at (200, 300) on one frame and releases at the offset on the next, so the swipe
	/// is read from a single frame-to-frame move.
	/// </summary>
	static void Drag(float dx, float dy)
	{
		Host.mouseButton = true;
		Host.mousePosition = new Vector3(200, 300, 0);
		Host.Frame();
		Host.mouseButton = false;
		Host.mousePosition = new Vector3(200 + dx, 300 + dy, 0);
		Host.Frame();
	}

	[Fact]
	public void RunStartsWithHudMusicAndAFollowingCamera()
	{
		// With sound off, the music must still start, muted, and the effects are muted too.
		PlayerPrefs.SetString("issoundon", "False");
		Play();
		Assert.Equal(Game.GameState.Playing, Game.gameState);
		Assert.True(Shows(GamePlayGUI.instance.hud));
		Assert.True(SoundManager.Instance.BGM.isPlaying && SoundManager.Instance.BGM.mute);
		Assert.True(SoundFxManager.instance.coinCollectSound.mute && SoundFxManager.instance.jumpSound.mute);
		Host.Run(1);
		float z = Player.transform.position.z;
		Assert.True(z > 30);
		// The score is the whole distance less 2, so for z 32.7 the text reads 30.
		Assert.Equal(((int)(z - 2)).ToString(), GamePlayGUI.instance.scoreText.text);
		// The camera trails 12 behind the player, checked to three decimals.
		Assert.Equal(z - 12, Camera.main.transform.position.z, 3);
	}

	[Fact]
	public void TrackChainsPlatformsPlacesBlocksAndRecyclesPassedOnes()
	{
		Play();
		Host.Run(1);
		// Four platform clones start 250 apart from 0, each with one block, and at least one train
		// is already out.
		float[] starts = Host.Objects.Where(o => o.name.StartsWith("Platform ") && o.name.EndsWith("(Clone)")).Select(o => o.transform.position.z).OrderBy(z => z).ToArray();
		Assert.Equal(new float[] { 0, 250, 500, 750 }, starts);
		Assert.Equal(4, Host.Objects.Count(o => o.GetComponent<BlockScript>() != null && Shows(o)));
		Assert.Contains(Pools.redTrainPool.objectArrayList.Cast<GameObject>().Concat(Pools.greenTrainPool.objectArrayList.Cast<GameObject>()), Shows);
		Host.Run(8);
		// After 8 more seconds, Platform 1 has moved from 0 to the chain's end at 1000.
		Assert.Contains(Host.Objects, o => o.name == "Platform 1(Clone)" && o.transform.position.z == 1000);
		float cam = Camera.main.transform.position.z;
		// Coins more than 40 behind the camera are expected to be deactivated.
		Assert.DoesNotContain(Pools.coinPool.objectArrayList.Cast<GameObject>(), c => Shows(c) && c.transform.position.z < cam - 40);
	}

	[Fact]
	public void SwipesJumpAndRollAndSlamDownInTheAir()
	{
		Play();
		// Swiping up jumps at once with the jump sound, and swiping down while in the air brings
		// the player to the ground within 0.25 s.
		Program.Swipe("up");
		Host.Frame();
		Assert.True(Player.transform.position.y > 0);
		Assert.True(SoundFxManager.instance.jumpSound.isPlaying);
		Host.Run(0.1f);
		Program.Swipe("down");
		Host.Run(0.25f);
		Assert.True(PlayerScript.instance.controller.isGrounded);
		Host.Run(1);
		// Swiping down on the ground rolls instead, with the Roll animation, and the roll ends
		// within 0.7 s.
		Program.Swipe("down");
		Assert.True(PlayerScript.instance.isRolling);
		Assert.True(PlayerScript.instance.playerFBX.GetComponent<Animation>().IsPlaying("Roll"));
		Host.Run(0.7f);
		Assert.False(PlayerScript.instance.isRolling);
	}

	[Fact]
	public void SwipeSectorsLaneBoundsAndShortMoves()
	{
		Play();
		// From the middle lane, two lefts stop at lane 0, whose x is -4.
		Program.Swipe("left");
		Program.Swipe("left");
		Assert.Equal(0, PlayerScript.instance.currentLane);
		Host.Run(0.3f);
		Assert.Equal(-4, Player.transform.position.x);
		// Moves of 100 with small vertical drift each count as right, taking the player from lane
		// 0 to lane 2.
		Drag(100, 10);
		Drag(100, -30);
		Assert.Equal(2, PlayerScript.instance.currentLane);
		Program.Swipe("right");
		// A 19-unit move is too short to count.
		Drag(-19, 0);
		Assert.Equal(2, PlayerScript.instance.currentLane);
		// A move down and to the side between 45 and 67.5 degrees from the left does nothing but log.
		Drag(-60, -100);
		Assert.Equal(2, PlayerScript.instance.currentLane);
		Assert.True(Player.transform.position.y == 0 && !PlayerScript.instance.isRolling);
		Assert.Contains(Host.log, l => l.StartsWith("Error: 5"));
		// A move left with some upward drift moves the player to lane 1.
		Drag(-100, 30);
		Assert.Equal(1, PlayerScript.instance.currentLane);
	}

	[Fact]
	public void CoinsCountSaveSoundAndSparkle()
	{
		Play();
		GameObject coin = Pools.coinPool.GetObject();
		// The coin sits 3 ahead, and frames are stepped until the pickup registers.
		coin.transform.position = Player.transform.position + new Vector3(0, 0, 3);
		coin.SetActive(true);
		while (GamePlayGUI.instance.coinsCollected == 0)
			Host.Frame();
		Assert.False(coin.activeSelf);
		Assert.Equal("1", GamePlayGUI.instance.coinText.text);
		Assert.Equal(1, Stats.CoinsCount);
		Assert.True(SoundFxManager.instance.coinCollectSound.isPlaying);
		Assert.True(Player.GetComponent<PlayerCollisionDetector>().coinPfx.emit);
		// The sparkle emission stops within 0.1 s.
		Host.Run(0.1f);
		Assert.False(Player.GetComponent<PlayerCollisionDetector>().coinPfx.emit);
		// With doubling on, the run count rises by 2, from 1 to 3, while the saved total rises by
		// 1, from 1 to 2.
		Powers.isDoubleCoinsEnabled = true;
		Ahead(Pools.coinPool.GetObject(), 1, 3);
		Assert.Equal(3, GamePlayGUI.instance.coinsCollected);
		Assert.Equal(2, Stats.CoinsCount);
	}

	[Fact]
	public void TrainEndsTheRun()
	{
		Play();
		Ahead(Pools.greenTrainPool.GetObject(), 1);
		Assert.Equal(Game.GameState.GameOver, Game.gameState);
		Assert.True(PlayerScript.instance.playerFBX.GetComponent<Animation>().IsPlaying("DeathTwo"));
		Assert.False(SoundFxManager.instance.gameMusic.isPlaying);
	}

	[Fact]
	public void ObstacleRulesForJetpackShieldRollAndSideColliders()
	{
		Play();
		// Each power lets the player through an obstacle that would otherwise end the run. The
		// jetpack passes a small barricade, the shield passes a large one and a train 20 ahead,
		// and rolling passes under a large barricade.
		Powers.isJetpackEnabled = true;
		Ahead(Pools.smallBarigadePool.GetObject(), 1);
		Assert.Equal(Game.GameState.Playing, Game.gameState);
		Powers.isJetpackEnabled = false;
		Powers.isSuperPowerOn = true;
		Ahead(Pools.largeBarigadePool.GetObject(), 1);
		Ahead(Pools.redTrainPool.GetObject(), 1, 20);
		Assert.Equal(Game.GameState.Playing, Game.gameState);
		Host.Run(1);
		Powers.isSuperPowerOn = false;
		Program.Swipe("down");
		Ahead(Pools.largeBarigadePool.GetObject(), 1, 3);
		Assert.Equal(Game.GameState.Playing, Game.gameState);
		// Changing lane into a train's side sends the player back.
		Host.Run(1);
		// A train at x +4 beside the player blocks the move right, so the lane stays 1 and the run
		// goes on.
		GameObject train = Pools.redTrainPool.GetObject();
		train.transform.position = Player.transform.position + new Vector3(4, 0, 0);
		train.SetActive(true);
		Program.Swipe("right");
		Host.Run(0.3f);
		Assert.Equal(1, PlayerScript.instance.currentLane);
		Assert.Equal(Game.GameState.Playing, Game.gameState);
		// With no power on, a small barricade ends the run.
		Ahead(Pools.smallBarigadePool.GetObject(), 1);
		Assert.Equal(Game.GameState.GameOver, Game.gameState);
	}

	[Fact]
	public void PoolsReuseInactiveObjectsAndGrowOtherwise()
	{
		Play();
		ObjectPooling pool = Pools.slantTrainPool;
		int count = pool.objectArrayList.Count;
		// GetObject hands out an inactive pooled object or makes a new one under the pool. With a
		// and b both active, two objects are added, and a is handed back once it is off.
		GameObject a = pool.GetObject();
		a.SetActive(true);
		GameObject b = pool.GetObject();
		Assert.NotSame(a, b);
		Assert.Same(pool.transform, b.transform.parent);
		b.SetActive(true);
		a.SetActive(false);
		Assert.Same(a, pool.GetObject());
		Assert.Equal(count + 2, pool.objectArrayList.Count);
	}

	[Fact]
	public void TestBlocksOverrideAndCycleInOrder()
	{
		Play();
		BlockManager bm = BlockManager.instance;
		// testBlocks replaces the random choice and is used in order, wrapping around. Prefabs 2,
		// 0 and 2 appear as Block 3, Block 1 and Block 3.
		bm.testBlocks = new[] { bm.blockPrefabs[2], bm.blockPrefabs[0] };
		for (int i = 0; i < 3; i++)
			bm.GenerateBlock(new Vector3(0, 0, 2000 + i));
		string[] made = Host.Objects.Where(o => o.transform.position.z >= 2000 && o.GetComponent<BlockScript>() != null).OrderBy(o => o.transform.position.z).Select(o => o.name).ToArray();
		Assert.Equal(new[] { "Block 3(Clone)", "Block 1(Clone)", "Block 3(Clone)" }, made);
	}
}
