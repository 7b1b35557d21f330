/*
 * Runs the game from standard input instead of a player: after registering both scene builders and
 * loading the main menu by name, it reads one command per line until input ends. wait advances
 * time. swipe and click feed input through Host's mouse fields or a button's listeners and then
 * run frames. screen prints the scene, player, camera, music, visible UI and what lies ahead.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the part of the Unity player: loads the main menu, then turns typed lines into waits,
/// swipes and button clicks until the input ends.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		// An optional first argument seeds UnityEngine.Random so runs can repeat; a seed that is
		// not a number makes int.Parse throw.
		if (args.Length > 0)
			UnityEngine.Random.InitState(int.Parse(args[0]));
		Scenes.Register();
		Host.LoadScene(Scenes.MainMenu);
		string line;
		while ((line = Console.ReadLine()) != null) {
			// Splitting into at most two parts keeps spaces in the argument: "click Free Coins"
			// gives the command click and the name Free Coins. A blank line gives an empty command
			// word, which the empty case ignores.
			string[] words = line.Trim().Split(new[] { ' ' }, 2);
			string arg = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0]) {
			case "wait":
				// The invariant culture reads "0.5" the same in every locale; text that is not a
				// number throws.
				Host.Run(float.Parse(arg, CultureInfo.InvariantCulture));
				break;
			case "swipe":
				if (!Swipe(arg))
					Console.WriteLine("swipe takes up, down, left or right");
				break;
			case "click":
				if (!Click(arg))
					Console.WriteLine("No button \"" + arg + "\" is on screen.");
				break;
			case "screen":
				Screen();
				break;
			case "":
				break;
			default:
				Console.WriteLine("Commands: wait S, swipe up|down|left|right, click NAME, screen");
				break;
			}
		}
	}

	// Press, move 100 px that way and release, over two frames.
	public static bool Swipe(string direction)
	{
		Vector3 start = new Vector3(200, 300, 0), move;
		switch (direction) {
		case "up": move = new Vector3(0, 100, 0); break;
		case "down": move = new Vector3(0, -100, 0); break;
		case "left": move = new Vector3(-100, 0, 0); break;
		case "right": move = new Vector3(100, 0, 0); break;
		default: return false;
		}
		// Frame one sees the button down at (200, 300); frame two sees it released 100 px away, at
		// (200, 400) for up.
		Host.mouseButton = true;
		Host.mousePosition = start;
		Host.Frame();
		Host.mouseButton = false;
		Host.mousePosition = start + move;
		Host.Frame();
		return true;
	}

	// Clicks the active button of that name, then runs the frame in which the click lands.
	public static bool Click(string name)
	{
		foreach (GameObject go in Host.Objects) {
			Button b = go.GetComponent<Button>();
			// Names repeat, like the two Home buttons in game play, so inactive ones are skipped
			// and the first active match in Host.Objects wins.
			if (b != null && go.name == name && go.activeInHierarchy) {
				b.onClick.Invoke();
				Host.Frame();
				return true;
			}
		}
		return false;
	}

	static void Screen()
	{
		Console.WriteLine("Scene: " + Host.SceneName + ", state: " + Game.gameState);
		if (PlayerScript.instance != null && PlayerScript.instance.gameObject.activeInHierarchy)
			Console.WriteLine("Player: lane " + PlayerScript.instance.currentLane + ", position " + PlayerScript.instance.transform.position);
		if (Camera.main != null)
			Console.WriteLine("Camera: " + Camera.main.transform.position);
		if (SoundManager.Instance != null) {
			AudioSource bgm = SoundManager.Instance.BGM;
			Console.WriteLine("Music: " + (bgm.clip != null ? bgm.clip.name : "none") + (bgm.isPlaying ? ", playing" : ", stopped") + (bgm.mute ? ", muted" : ""));
		}
		foreach (GameObject go in Host.Objects) {
			if (!go.activeInHierarchy || !(go.transform.root is RectTransform) || go.transform.parent == null)
				continue;
			string line = "  " + go.name;
			Text t = go.GetComponent<Text>();
			Image i = go.GetComponent<Image>();
			if (t == null && i == null && go.GetComponent<Button>() == null && go.transform.childCount == 0)
				continue;
			if (t != null)
				line += ": " + t.text;
			if (go.GetComponent<Button>() != null)
				line += " [button]";
			if (i != null)
				line += i.sprite == null ? ": fill " + i.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : ": " + i.sprite.name;
			RectTransform rect = go.transform as RectTransform;
			if (rect != null && rect.anchoredPosition != Vector2.zero)
				line += " at " + rect.anchoredPosition;
			Console.WriteLine(line);
		}
		if (GameManager.instance != null && PlayerScript.instance != null)
			Ahead();
	}

	static readonly string[] aheadTags = { "Train", "SmallBarigade", "LargeBarigade", "Coin", "MagnetPower", "JatPackPower", "DoubleCoin", "SuperPower" };

	// What lies up to 60 units ahead of the player, nearest first, by lane and distance.
	static void Ahead()
	{
		float z = PlayerScript.instance.transform.position.z;
		float[] lanes = GameManager.instance.lanePositions;
		var ahead = aheadTags.SelectMany(GameObject.FindGameObjectsWithTag)
			.Where(go => go.transform.position.z >= z && go.transform.position.z <= z + 60)
			.OrderBy(go => go.transform.position.z);
		foreach (GameObject go in ahead) {
			Vector3 at = go.transform.position;
			// Lane is the index of the nearest lane position, with ties going to the lower index:
			// with lanes {-4, 0, 4}, x = 3.5 is 7.5, 3.5 and 0.5 away, so lane 2.
			int lane = 0;
			for (int l = 1; l < lanes.Length; l++)
				if (Math.Abs(at.x - lanes[l]) < Math.Abs(at.x - lanes[lane]))
					lane = l;
			Console.WriteLine("  " + go.tag + ": lane " + lane + ", " + (at.z - z).ToString("0.0", CultureInfo.InvariantCulture) + " ahead");
		}
	}
}
