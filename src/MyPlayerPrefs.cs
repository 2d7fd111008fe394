/*
 * Looks a key up in a key=value text file under persistentDataPath, reading the whole file again
 * on each call; numbers parse with the invariant culture, and a bool is the int 1.
 */
using UnityEngine;
using System.Globalization;
using System.IO;

/// <summary>
/// Reads the old-format save, persistentDataPath/PlayerPrefs.txt: one key=value a line. A missing
/// key gives the default.
/// </summary>
public static class MyPlayerPrefs {

	static string GetValue(string key){
		string path = Application.persistentDataPath + "/PlayerPrefs.txt";
		if(File.Exists(path)){
			foreach(string line in File.ReadAllLines(path)){
				int index = line.IndexOf('=');
				// index > 0 skips lines with no '=' or an empty key; keys are trimmed and the
				// first match wins.
				if(index > 0 && line.Substring(0, index).Trim() == key)
					return line.Substring(index + 1).Trim();
			}
		}
		return null;
	}

	public static int GetInt(string key){
		return GetInt(key, 0);
	}

	public static int GetInt(string key, int defaultValue){
		string value = GetValue(key);
		return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
	}

	public static float GetFloat(string key){
		string value = GetValue(key);
		return value == null ? 0f : float.Parse(value, CultureInfo.InvariantCulture);
	}

	public static bool GetBool(string key){
		return GetInt(key) == 1;
	}
}
