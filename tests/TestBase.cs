using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the engine stand-in over and fails if a script threw while it ran.
public abstract class TestBase : IDisposable
{
	protected TestBase()
	{
		Host.output = s => { };
		Host.Reset();
		Game.gameState = Game.GameState.None;
	}

	public void Dispose()
	{
		Assert.Empty(Host.exceptions);
	}

	// A new object with one script on it, woken as Unity wakes a placed component.
	protected static T Make<T>(string name = "Test") where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}
}

// Drives the example's scenes as a player does.
public abstract class SceneTestBase : TestBase
{
	protected SceneTestBase()
	{
		UnityEngine.Random.InitState(1);
		Scenes.Register();
	}

	protected static GameStats Stats { get { return GameManagerNew.Instance.gameStats; } }
	protected static GameManager Gm { get { return GameManager.instance; } }
	protected static PlayerPowerManager Powers { get { return PlayerPowerManager.instance; } }

	protected static void Menu()
	{
		Host.LoadScene(Scenes.MainMenu);
		Host.Frame();
	}

	// From the menu into a run that has just started.
	protected static void Play()
	{
		Menu();
		Click("Play");
		Host.Run(3);
	}

	protected static void Click(string button) { Assert.True(Program.Click(button), button + " is not on screen"); }

	protected static GameObject Player { get { return PlayerScript.instance.gameObject; } }

	protected static bool Shows(GameObject go) { return go.activeInHierarchy; }

	// Puts an object from a pool or a prefab ahead of the player in a lane and runs until it is reached.
	protected static GameObject Ahead(GameObject go, int lane, float distance = 6)
	{
		go.transform.position = new Vector3(GameManager.instance.lanePositions[lane], 0, Player.transform.position.z + distance);
		go.SetActive(true);
		Host.Run(distance / PlayerScript.instance.speed + 0.1f);
		return go;
	}

	protected static GameObject Power(int index)
	{
		return UnityEngine.Object.Instantiate(PowerUpGenerator.instance.powerUps[index]);
	}

	// Runs into a train and waits for the revive panel.
	protected static void Crash()
	{
		Ahead(ObjectPoolingManager.instance.redTrainPool.GetObject(), PlayerScript.instance.currentLane);
		Assert.Equal(Game.GameState.GameOver, Game.gameState);
		Host.Run(1.05f);
	}
}
