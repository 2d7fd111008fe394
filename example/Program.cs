using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Plays Unity's part: loads the scene and feeds it the commands typed on standard input.
/// </summary>
public static class Program {

	static void Main(string[] args){
		if(args.Length == 2){
			Screen.width = int.Parse(args[0]);
			Screen.height = int.Parse(args[1]);
		}
		Application.persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CoinPusher");
		Scene.Start();
		Console.WriteLine(Scene.Status());

		string line;
		while((line = Console.ReadLine()) != null){
			bool quit = line.Trim() == "quit";
			Console.WriteLine(Scene.Command(line));
			if(quit)
				break;
		}
	}
}
