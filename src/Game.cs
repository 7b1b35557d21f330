/*
 * Keeps game-wide state in static fields: the current game state plus a best score and power
 * counts that persist through PlayerPrefs. LoadGameSettings and SaveGameSettings move only the
 * best score, boost count and magnet count between the fields and storage.
 */
using UnityEngine;

public class Game : MonoBehaviour {

	public enum GameState { None = 0, Start, Playing, Pause, GameOver }

	public static int bestScore, totalCoin, boostPowerCount, MegnetPowerCount, JetpackPowerCount;
	public static GameState gameState = GameState.None;

	public static void Reset () {
		// Wipes every PlayerPrefs key, including those GameStats uses, then writes the best score
		// back as 0 along with the two current power counts.
		PlayerPrefs.DeleteAll ();
		bestScore = 0;

		SaveGameSettings ();
	}

	/// <summary>
	/// A missing key falls back to the field's current value, so the in-memory value survives when
	/// nothing is stored.
	/// </summary>
	internal static void LoadGameSettings () {
		bestScore = PlayerPrefs.GetInt ("Best Score", bestScore);
		boostPowerCount = PlayerPrefs.GetInt ("Boost Power", boostPowerCount);
		MegnetPowerCount = PlayerPrefs.GetInt ("Megnet Power", MegnetPowerCount);
	}

	internal static void SaveGameSettings () {
		PlayerPrefs.SetInt ("Best Score", bestScore);
		PlayerPrefs.SetInt ("Boost Power", boostPowerCount);
		PlayerPrefs.SetInt ("Megnet Power", MegnetPowerCount);
	}
}
