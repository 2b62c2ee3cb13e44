// The start: does the host's part for the first scene, runs the loop until the level changes, and prints the loaded level's name.
using System;
using System.IO;
using UnityEngine;

static class Program
{
	static int Main()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-data");
		Directory.CreateDirectory(Application.persistentDataPath);
		new GameObject("gameLoader").AddComponent<gameLoader>();
		for (int frame = 0; frame < 600 && Application.loadedLevelName == ""; frame++) Application.Step();
		Console.WriteLine(Application.loadedLevelName);
		return Application.loadedLevelName == "" ? 1 : 0;
	}
}
