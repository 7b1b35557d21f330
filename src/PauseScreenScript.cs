/*
 * Slides a pause panel in and out with iTween and handles its buttons. Resume restores play, while
 * restart and main menu hand off to GamePlayGUI after moving the panel away. Each button path
 * destroys the panel one second later.
 */
using UnityEngine;

public class PauseScreenScript : MonoBehaviour
{
	public static PauseScreenScript instance;

	void Start ()
	{
		instance = this;
		transform.position = new Vector3 (-20, 0, 3);

	}

	internal void BringItForward ()
	{
		// Sets the shared iTween default ease before the move, so later tweens that use the
		// defaults also get it.
		iTween.Defaults.easeType = iTween.EaseType.easeOutBack;
		transform.localPosition = new Vector3 (6, 0, 2);
		iTween.MoveTo (gameObject, new Vector3 (-20, 20, 2), 0.8f);
	}

	internal void SendItBack ()
	{
		iTween.Defaults.easeType = iTween.EaseType.easeInBack;
		iTween.MoveTo (gameObject, new Vector3 (-14, 20, 2), 0.8f);
	}

	void ResumeButtonClicked ()
	{
		SendItBack ();
		GameManager.instance.Invoke ("ShowAllPlayingObjects", 0.5f);
		Game.gameState = Game.GameState.Playing;
		DestroyPauseScreen ();

	}

	void RestartButtonClicked ()
	{
		iTween.Defaults.easeType = iTween.EaseType.easeInBack;
		iTween.MoveTo (gameObject, new Vector3 (-26, 20, 2), 0.8f);
		GamePlayGUI.instance.Invoke ("RestartButtonClicked", 0);
		DestroyPauseScreen ();
	}

	void MainMenuButtonClicked ()
	{
		iTween.Defaults.easeType = iTween.EaseType.easeInBack;
		iTween.MoveTo (gameObject, new Vector3 (-26, 20, 2), 0.8f);
		GamePlayGUI.instance.Invoke ("MainMenuButtonClicked", 1);
		DestroyPauseScreen ();
	}

	void DestroyPauseScreen ()
	{
		Destroy (gameObject, 1f);
	}
}
