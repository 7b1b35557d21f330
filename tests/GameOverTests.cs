/*
 * Drives the gameplay scene through crashes and the screens that follow them. It covers the
 * five-second revive countdown, the new-best panel, the game over panel, paid and video revives,
 * the interstitial and rating prompt, the coin videos, and pause, home and restart. Each test
 * reaches its state with Play and Crash from SceneTestBase and advances simulated time with
 * Host.Run. It then checks panels by activeInHierarchy, and also checks saved prefs, GameStats and
 * the host log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameOverTests : SceneTestBase
{
	[Fact]
	public void RevivePanelCountsDownThenTheHighScorePanelThenGameOver()
	{
		// With the best score zeroed, any crash is a new best, so the new-best panel comes between
		// the revive panel and the game over panel.
		Game.bestScore = 0;
		Play();
		Crash();
		int score = GamePlayGUI.instance.score;
		Assert.True(Shows(Gm.saveMePanel) && Gm.Coin2XBtn.activeSelf && !Shows(GamePlayGUI.instance.hud));
		Assert.Equal("100", Gm.saveCoinText.text);
		Assert.Equal("5", Gm.timerText.text);
		// The timer text drops by whole seconds, and after 5 s in all the revive offer lapses.
		Host.Run(1);
		Assert.Equal("4", Gm.timerText.text);
		Host.Run(4);
		Assert.True(Shows(Gm.highestScorePannel) && !Shows(Gm.saveMePanel));
		Assert.Equal(score.ToString(), Gm.bestScoreShow.text);
		Host.Run(4.5f);
		Assert.True(Shows(Gm.gameOverPanel) && !Shows(Gm.highestScorePannel));
		Assert.Equal(score.ToString(), Gm.score.text);
		// The best score is saved and reported.
		Assert.Equal(score, Stats.HighScore);
		Assert.Equal(score, PlayerPrefs.GetInt("Best Score"));
		Assert.Equal(score, Social.best["high_scores"]);
	}

	[Fact]
	public void WithoutANewBestTheGameOverPanelComesAtOnce()
	{
		// A saved best of 5000 is far above what the short run scores, so the new-best panel is
		// skipped and nothing is reported to Social.
		PlayerPrefs.SetInt("highScore", 5000);
		Play();
		Crash();
		Host.Run(5);
		Assert.True(Shows(Gm.gameOverPanel));
		Assert.False(Shows(Gm.highestScorePannel));
		Assert.Equal(5000, Stats.HighScore);
		Assert.Empty(Social.best);
	}

	[Fact]
	public void InterstitialAndRatingPromptByTheirCountersAcrossRestarts()
	{
		Play();
		// There are six game overs in one session, counted across ReStart calls. The interstitial
		// is expected only on the fourth and the rating prompt only on the sixth.
		for (int over = 1; over <= 6; over++) {
			int ads = Host.log.Count(l => l == "Ad: interstitial 0");
			Crash();
			Assert.Equal(over == 4 ? ads + 1 : ads, Host.log.Count(l => l == "Ad: interstitial 0"));
			Assert.Equal(over == 6, Shows(Gm.rateUsPop));
			if (over < 6) {
				Gm.ReStart();
				Host.Run(0.3f);
			}
		}
		// While the prompt is up, time is frozen and the revive panel is held back, and Rate No
		// resumes both.
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Shows(Gm.saveMePanel));
		Click("Rate No");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Shows(Gm.saveMePanel) && !Shows(Gm.rateUsPop));
	}

	[Fact]
	public void NoAdsOrRatingPromptOnceAdsAreRemoved()
	{
		PlayerPrefs.SetString("removeAds", "True");
		Play();
		// The counters sit one short of where the previous test shows the ad and the prompt, so
		// this crash would trigger both if removeAds did not stop them.
		GameManagerNew.Instance.adsCounter = 3;
		GameManagerNew.Instance.rateUsCounter = 5;
		Crash();
		Assert.DoesNotContain(Host.log, l => l.StartsWith("Ad:"));
		Assert.False(Shows(Gm.rateUsPop));
	}

	[Fact]
	public void RateYesOpensTheStorePage()
	{
		Play();
		GameManagerNew.Instance.rateUsCounter = 5;
		Crash();
		Click("Rate Yes");
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains(Host.log, l => l.StartsWith("OpenURL https://play.google.com/store/apps/details"));
		Assert.True(Shows(Gm.saveMePanel));
	}

	[Fact]
	public void SaveMeRevivesForThePrice()
	{
		Play();
		// 250 coins cover the first revive price of 100, which leaves 150.
		Stats.CoinsCount = 250;
		Crash();
		Click("Save Me");
		// A second tap before the revive completes is not charged.
		Click("Save Me");
		Assert.Equal(150, Stats.CoinsCount);
		Assert.Equal(Game.GameState.Playing, Game.gameState);
		// Right after the revive the player passes through obstacles, and collisions return within
		// 1.3 s.
		Assert.False(Player.GetComponent<CharacterController>().detectCollisions);
		Host.Run(0.3f);
		Assert.False(Shows(Gm.saveMePanel));
		Assert.Equal(1, Gm.saveMeCount);
		Host.Run(1);
		Assert.True(Player.GetComponent<CharacterController>().detectCollisions);
		Host.Run(4);
		Assert.False(Shows(Gm.gameOverPanel) || Shows(Gm.highestScorePannel));
	}

	[Fact]
	public void ASecondCrashDuringTheFirstCountdownGetsItsFull5Seconds()
	{
		PlayerPrefs.SetInt("highScore", 5000);
		Play();
		Stats.CoinsCount = 150;
		Crash();
		Click("Save Me");
		// The player crashes again 1.4 s into the revive. The new countdown must start from 5
		// rather than carry over the first one's remaining time.
		Host.Run(1.4f);
		Crash();
		Assert.Equal("5", Gm.timerText.text);
		Host.Run(4);
		Assert.Equal("1", Gm.timerText.text);
		Assert.True(Shows(Gm.saveMePanel) && !Shows(Gm.gameOverPanel));
		Host.Run(1);
		Assert.True(Shows(Gm.gameOverPanel) && !Shows(Gm.saveMePanel));
	}

	[Fact]
	public void RevivePricesRiseByTierThen100EachTimeAndShortCoinsShowANotice()
	{
		Play();
		Crash();
		Stats.CoinsCount = 3800;
		// Each revive after a new game over, as GameOverCallBack clears saveMeCheck; from the fifth
		// on, the price that it shows (fiveTimeSaveCoins) is charged, then rises by 100.
		foreach (int price in new[] { 100, 200, 400, 800, 1000, 1100 }) {
			int coins = Stats.CoinsCount;
			// Clearing saveMeCheck here lets SaveCallBack charge again without a new crash.
			Gm.saveMeCheck = false;
			Gm.SaveCallBack();
			// The six prices sum to 3600, which leaves 200 of the 3800.
			Assert.Equal(coins - price, Stats.CoinsCount);
			Host.Run(0.35f);
		}
		Assert.Equal(5, Gm.saveMeCount);
		Gm.saveMeCheck = false;
		Gm.SaveCallBack();
		// The next price is above the 200 left, so nothing is charged and the notice shows for
		// under a second.
		Assert.Equal(200, Stats.CoinsCount);
		Assert.True(Gm.notEnoughCoin.activeSelf);
		Host.Run(1);
		Assert.False(Gm.notEnoughCoin.activeSelf);
	}

	[Fact]
	public void SaveMeVideoRevivesForFree()
	{
		Play();
		Crash();
		Click("Save Me Video");
		Assert.Equal(Game.GameState.Playing, Game.gameState);
		Assert.False(Shows(Gm.saveMePanel));
		Assert.Equal(0, Stats.CoinsCount);
		Host.Run(5);
		Assert.False(Shows(Gm.gameOverPanel));
	}

	// The game over panel, reached without a new best.
	static void GameOverPanel()
	{
		PlayerPrefs.SetInt("highScore", 5000);
		Play();
		Crash();
		Host.Run(5);
	}

	[Fact]
	public void DoubleCoinsVideoDoublesTheBalanceOnce()
	{
		GameOverPanel();
		Stats.CoinsCount = 30;
		Click("Double Coins");
		Assert.Equal(60, Stats.CoinsCount);
		Assert.Equal("60", Gm.coinsNumber[0].text);
		Assert.False(Shows(Gm.Coin2XBtn));
	}

	[Fact]
	public void FreeCoinsVideoPays200OnceForThatClick()
	{
		GameOverPanel();
		Stats.CoinsCount = 30;
		Click("Free Coins");
		Assert.Equal(230, Stats.CoinsCount);
		// Free Coins takes 30 to 230 and Double Coins then doubles that to 460, so the free video
		// does not use up the doubling.
		Click("Double Coins");
		Assert.Equal(460, Stats.CoinsCount);
	}

	[Fact]
	public void PauseResumeAndHome()
	{
		Play();
		Click("Pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Shows(Gm.pausePanel));
		// With timeScale at 0, the player's z must not change over a second of frames.
		float z = Player.transform.position.z;
		Host.Run(1);
		Assert.Equal(z, Player.transform.position.z);
		Click("Resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Shows(Gm.pausePanel));
		Click("Pause");
		Click("Home");
		Assert.Equal(Scenes.MainMenu, Host.SceneName);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void RestartStartsANewRun()
	{
		GameOverPanel();
		GameManager old = Gm;
		Click("Restart");
		Host.Frame();
		Assert.Equal(Scenes.GamePlay, Host.SceneName);
		// Unity's overloaded == reports a destroyed object as null, which Assert.Null would not
		// see. This checks that the reload destroyed the old GameManager.
		Assert.True(old == null);
		Assert.Equal(Game.GameState.Playing, Game.gameState);
		// The new run starts back near the track's start.
		Assert.True(Player.transform.position.z < 1);
	}
}
