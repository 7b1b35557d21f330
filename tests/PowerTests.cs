/*
 * Checks the four power-ups during a run: when they spawn and recycle, and what magnet, jetpack,
 * double coins and shield each do. It also checks how their bars and labels time out, and how
 * speed and camera range step up with distance. Pickups are made by placing a copy of a
 * PowerUpGenerator prefab ahead of the player with Ahead.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PowerTests : SceneTestBase
{
	/// <summary>
	/// These tags mark a power-up object, and PowerUps collects the visible ones.
	/// </summary>
	static readonly string[] Tags = { "MagnetPower", "JatPackPower", "DoubleCoin", "SuperPower" };

	static GameObject[] PowerUps() { return Host.Objects.Where(o => Tags.Contains(o.tag) && Shows(o)).ToArray(); }

	[Fact]
	public void PowerUpsAppearAndGoOncePassed()
	{
		Play();
		Assert.Empty(PowerUps());
		// None exists at the start, and within three more seconds exactly one is placed more than
		// 150 ahead.
		Host.Run(3);
		GameObject first = Assert.Single(PowerUps());
		Assert.True(first.transform.position.z > Player.transform.position.z + 150);
		// Past the first platform's end, the platform goes to the chain's end with a power-up there.
		Player.transform.position = new Vector3(0, 0, first.transform.position.z + 20);
		Host.Run(1.1f);
		Assert.True(first == null);
		Assert.Contains(PowerUps(), p => p.transform.position.z == 1250);
	}

	[Fact]
	public void MagnetPullsCoinsWithADrainingBarAndLabel()
	{
		Play();
		Ahead(Power(0), 1);
		Assert.True(Powers.isMagnetEnabled && Shows(Gm.magnetText) && Shows(Gm.powerUp[0]));
		Assert.True(Gm.fillBar[0].fillAmount < 1);
		GameObject coin = ObjectPoolingManager.instance.coinPool.GetObject();
		// The coin sits one lane left of the player's lane 1 and 12 ahead, off the player's path.
		// Collecting it within 0.5 s shows the magnet's pull.
		coin.transform.position = Player.transform.position + new Vector3(-4, 0, 12);
		coin.SetActive(true);
		Host.Run(0.5f);
		Assert.Equal(1, GamePlayGUI.instance.coinsCollected);
		// The label hides about 2.5 s after pickup, while the magnet itself lasts past 7.5 s.
		Host.Run(2);
		Assert.False(Shows(Gm.magnetText));
		Host.Run(5);
		Assert.False(Powers.isMagnetEnabled || Shows(Gm.powerUp[0]));
	}

	[Fact]
	public void JetpackFliesFasterOverACoinLineThenLands()
	{
		Play();
		Ahead(Power(1), 1);
		Assert.True(Powers.isJetpackEnabled && Shows(PlayerScript.instance.jetPackObject) && !Shows(PlayerScript.instance.playerFBX));
		Assert.Equal(2, PlayerScript.instance.speedBoostDueToJetPack);
		Host.Run(3);
		// During jetpack flight the player holds a height of 30 and collects the coins laid along
		// it.
		Assert.Equal(30, Player.transform.position.y);
		Assert.True(GamePlayGUI.instance.coinsCollected > 0);
		Assert.True(Shows(Gm.powerUp[3]));
		Host.Run(5.5f);
		Assert.False(Powers.isJetpackEnabled);
		Assert.True(PlayerScript.instance.controller.isGrounded && Shows(PlayerScript.instance.playerFBX));
	}

	[Fact]
	public void DoubleCoinsShowsLabelAndBarAndDoublesCoins()
	{
		Play();
		Ahead(Power(2), 1);
		Assert.True(Powers.isDoubleCoinsEnabled && Shows(Gm.text2x) && Shows(Gm.powerUp[2]));
		// One coin counts as 2 while doubling is on.
		Ahead(ObjectPoolingManager.instance.coinPool.GetObject(), 1, 3);
		Assert.Equal(2, GamePlayGUI.instance.coinsCollected);
		Host.Run(2);
		Assert.False(Shows(Gm.text2x));
	}

	[Fact]
	public void ShieldProtectsFromTrainsUntilItEnds()
	{
		Play();
		Ahead(Power(3), 1);
		Assert.True(Powers.isSuperPowerOn && Shows(Gm.superPowerShield) && Shows(Gm.powerUp[1]));
		Ahead(ObjectPoolingManager.instance.redTrainPool.GetObject(), 1);
		Assert.Equal(Game.GameState.Playing, Game.gameState);
		// The shield and its visual both end within 7 s of the pickup.
		Host.Run(7);
		Assert.False(Powers.isSuperPowerOn || Shows(Gm.superPowerShield));
	}

	[Fact]
	public void BarsDrainToHidingAndASecondPickupRestartsTheTimer()
	{
		Play();
		Powers.EnableMagnet();
		Host.Run(5);
		// After 5 of 7 seconds the bar holds 2/7, about 0.29, checked to one decimal place.
		Assert.Equal(1 - 5 / 7f, Gm.fillBar[0].fillAmount, 1);
		// A second pickup restarts the 7 s. Five seconds later, 10 s after the first pickup, the
		// magnet is still on, and it ends 7.1 s after the second.
		Powers.EnableMagnet();
		Host.Run(5);
		Assert.True(Powers.isMagnetEnabled && Shows(Gm.powerUp[0]));
		Host.Run(2.1f);
		Assert.False(Powers.isMagnetEnabled);
		Assert.True(Gm.fillBar[0].fillAmount <= 0.01f);
		Assert.False(Shows(Gm.powerUp[0]));
	}

	[Fact]
	public void SpeedStepsAndHighScoreLabelFollowTheScore()
	{
		// With a best of 20 and FirstTimeHighScore set, the high-score label shows by 1.5 s and is
		// gone 1.6 s later.
		PlayerPrefs.SetInt("highScore", 20);
		Play();
		PlayerPrefs.SetInt("FirstTimeHighScore", 1);
		Host.Run(1.5f);
		Assert.True(Shows(Gm.highScoreText));
		Host.Run(1.6f);
		Assert.False(Shows(Gm.highScoreText));
		// Speed and draw distance step with distance: at z 6100 the speed is 50 and far clip 200,
		// and at 18100 the speed is 75 and far clip 120.
		Player.transform.position = new Vector3(0, 0, 6100);
		Host.Frame();
		Assert.Equal(50, PlayerScript.instance.speed);
		Assert.Equal(200, Camera.main.farClipPlane);
		Player.transform.position = new Vector3(0, 0, 18100);
		Host.Frame();
		Assert.Equal(75, PlayerScript.instance.speed);
		Assert.Equal(120, Camera.main.farClipPlane);
	}
}
