/*
 * Drives the main menu scene. It covers the saved skin, sound and best score, the Play transition
 * into a run, the sound toggle, the sliding menu buttons, the character panel, rewarded coins,
 * store links and in-app purchases. Each test calls Menu, clicks buttons by their label through
 * Program.Click, and checks widgets, SoundManager state, GameStats and the host log.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class MenuTests : SceneTestBase
{
	/// <summary>
	/// The screen is looked up on each access, so it is always the one in the menu scene loaded at
	/// that moment.
	/// </summary>
	static MainMenuScreen Screen { get { return Object.FindObjectOfType<MainMenuScreen>(); } }

	[Fact]
	public void MenuOpensWithSavedSkinSoundHighScoreMusicAndAnalytics()
	{
		// The prefs are written before the scene loads, so the menu must read them as it starts.
		PlayerPrefs.SetInt("playerSelect", 2);
		PlayerPrefs.SetString("issoundon", "False");
		PlayerPrefs.SetInt("highScore", 123);
		Menu();
		Assert.Same(Screen.Colors[2], Screen.CurrentPlayerActive.mainTexture);
		Assert.Same(Screen._SoundOffSprite, Screen._SoundImage.sprite);
		Assert.True(SoundManager.Instance.BGM.mute && SoundManager.Instance.otherLoop.mute);
		Assert.Equal("123", Screen.highScoretext.text);
		Assert.True(SoundManager.Instance.BGM.isPlaying);
		Assert.Same(SoundManager.Instance.bgm, SoundManager.Instance.BGM.clip);
		Assert.Contains("Analytics: screen Main Menu", Host.log);
	}

	[Fact]
	public void PlayOrbitsShowsAnInterstitialAndLoadsTheRun()
	{
		Menu();
		// Play hides the menu items and moves the camera, shows an interstitial within a second,
		// and reaches the gameplay scene by three seconds.
		Transform cam = Camera.main.transform;
		Vector3 start = cam.position;
		Click("Play");
		Assert.False(Shows(Screen.mainitmes));
		Host.Run(1);
		Assert.NotEqual(start, cam.position);
		Assert.Contains("Ad: interstitial 0", Host.log);
		Host.Run(2);
		Assert.Equal(Scenes.GamePlay, Host.SceneName);
	}

	[Fact]
	public void RemovedAdsShowNoInterstitial()
	{
		PlayerPrefs.SetString("removeAds", "True");
		Menu();
		Click("Play");
		Host.Run(3);
		Assert.DoesNotContain(Host.log, l => l.StartsWith("Ad:"));
	}

	[Fact]
	public void SoundTurnsOffAndOnAndIsSaved()
	{
		Menu();
		Click("Sound");
		Assert.Equal("False", Stats.IsSoundOn);
		Assert.True(SoundManager.Instance.BGM.mute && SoundManager.Instance.oneshot.mute);
		Assert.Same(Screen._SoundOffSprite, Screen._SoundImage.sprite);
		Click("Sound");
		Assert.Equal("True", Stats.IsSoundOn);
		Assert.False(SoundManager.Instance.BGM.mute);
	}

	[Fact]
	public void MenuSlidesTheButtonsOutAndBack()
	{
		Menu();
		Click("Menu");
		Host.Run(0.4f);
		// 0.4 s is enough for every button to finish its slide, and a second click brings each one
		// back to its from position.
		Assert.All(Screen.btns, b => Assert.Equal(b.to, b.GetComponent<RectTransform>().anchoredPosition));
		Click("Menu");
		Host.Run(0.4f);
		Assert.All(Screen.btns, b => Assert.Equal(b.from, b.GetComponent<RectTransform>().anchoredPosition));
	}

	[Fact]
	public void CharactersOpensTheCharacterPanel()
	{
		Menu();
		Click("Characters");
		Assert.False(Shows(Screen.mainCanvasPannel));
		Assert.Contains(Host.Objects, o => o.name == "Character Select Panel(Clone)" && Shows(o));
	}

	[Fact]
	public void FreeCoinsVideoPays200()
	{
		Menu();
		Click("Free Coins");
		Assert.Equal(200, Stats.CoinsCount);
	}

	[Fact]
	public void LikeAndMoreGamesOpenStorePages()
	{
		Menu();
		Click("Like");
		Click("More Games");
		Assert.Equal(2, Host.log.Count(l => l.StartsWith("OpenURL https://play.google.com/store/apps/")));
	}

	[Fact]
	public void PurchasesGrantNothingUnpaid()
	{
		Menu();
		// The store answers unpaid unless answerPaid is set. Each of the four buttons logs a line
		// ending in not paid and grants nothing.
		foreach (string b in new[] { "Remove Ads", "Coins Pack 1", "Coins Pack 2", "Coins Pack 3" })
			Click(b);
		Assert.Equal("False", Stats.RemoveAds);
		Assert.Equal(0, Stats.CoinsCount);
		Assert.Equal(4, Host.log.Count(l => l.EndsWith(" not paid")));
	}

	[Fact]
	public void PaidPurchasesGrantAdRemovalAndTheirCoins()
	{
		Menu();
		// answerPaid is static, and the finally block puts it back even if a click assertion
		// fails.
		StoreController.answerPaid = true;
		try {
			Click("Remove Ads");
			Click("Coins Pack 2");
		} finally {
			StoreController.answerPaid = false;
		}
		Assert.Equal("True", Stats.RemoveAds);
		// Coins Pack 2 alone is expected to grant 5000 coins.
		Assert.Equal(5000, Stats.CoinsCount);
	}

	[Fact]
	public void LeaderboardShowsTheBoard()
	{
		Menu();
		Click("Leaderboard");
		Assert.Contains("Leaderboard shown", Host.log);
	}
}
