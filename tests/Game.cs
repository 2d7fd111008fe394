using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in and the scripts keep static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, in an empty save folder of its own.
/// </summary>
public static class Game {

	public static void Start(int width = 1024, int height = 768){
		Host.Unload();
		Screen.width = width;
		Screen.height = height;
		string folder = Path.Combine(Path.GetTempPath(), "coinpusher-tests");
		if(Directory.Exists(folder))
			Directory.Delete(folder, true);
		Application.persistentDataPath = folder;
		PlayerPrefs.SetInt("CurrentLevel", 0);
		Scene.Start();
	}

	// Unloads and starts again with the same save folder.
	public static void Restart(){
		Host.Unload();
		Scene.Start();
	}

	public static string SavePath(string file){
		return Path.Combine(Application.persistentDataPath, file);
	}

	public static ScoreManager Score { get { return ScoreManager.instance; } }

	public static TapManager Tap { get { return UnityEngine.Object.FindObjectOfType(typeof(TapManager)) as TapManager; } }

	public static PrizeManager Prizes { get { return UnityEngine.Object.FindObjectOfType(typeof(PrizeManager)) as PrizeManager; } }

	// What the scene prints, such as the clips played.
	public static string Output(Action action){
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { action(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}
}
