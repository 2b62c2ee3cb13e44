// What every test shares: a fresh engine, a seeded Random and a data folder of its own.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string dataPath;

	protected GameTest()
	{
		Application.Reset();
		UnityEngine.Random.InitState(7);
		dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dataPath);
		Application.persistentDataPath = dataPath;
	}

	public void Dispose()
	{
		Directory.Delete(dataPath, true);
	}

	/// <summary>A scene object with the given components, added in order.</summary>
	protected static GameObject Make(string name, params Type[] components)
	{
		return new GameObject(name, components);
	}

	protected static void Step(int frames = 1) { Application.Step(frames); }
	protected static void Seconds(float seconds) { Application.Step((int)Math.Ceiling(seconds * 60)); }
}
