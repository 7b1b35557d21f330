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
