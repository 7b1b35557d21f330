using UnityEngine;

public class GameOverPopupScript : MonoBehaviour
{
	public static GameOverPopupScript instance;
	Vector3 displayPosition;
	public TextMesh scoreText;

	void Awake ()
	{
		// Set in Awake so other scripts can reach instance during their Start.
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		displayPosition = new Vector3 (-50, 0, 0);
		transform.position = displayPosition;
		// Reads the score from GamePlayGUI, so GamePlayGUI.instance must exist before this Start
		// runs.
		scoreText.text = "Score\n" + GamePlayGUI.instance.score.ToString ();
	}

	void RestartButtonClicked ()
	{
		//call the method which will load the game.
		Application.LoadLevel (Application.loadedLevel);
	}

	void MainMenuButtonClicked ()
	{
		//load the main menu.
		Application.LoadLevel ("Main Menu");
	}
}
