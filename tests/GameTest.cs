using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps global state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a scene as the example does, from empty PlayerPrefs in a folder of its own,
/// and fails if a script threw on the way.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly string folder = Path.Combine(Path.GetTempPath(), "truck-test-" + Guid.NewGuid().ToString("N"));

	/// <summary>Loads the scene; prepare runs first, on the empty PlayerPrefs.</summary>
	protected void Start(string scene, Action prepare = null)
	{
		Engine.Reset(folder);
		Scenes.Register();
		prepare?.Invoke();
		Engine.Load(scene);
	}

	protected static string Run(string command) => Host.Run(command);
	protected static void Wait(float seconds) => Engine.Advance(seconds);
	protected static T Get<T>(string name) where T : Component => Host.Get<T>(name);

	public void Dispose()
	{
		Directory.Delete(folder, true);
		Assert.Empty(Engine.Errors);
	}
}
