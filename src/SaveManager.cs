/*
 * Saves and loads the player's state as pretty-printed JSON in PlayerData.txt under
 * Application.persistentDataPath, using JsonFx. SaveData builds a UserData from GameManager, the
 * score strings and the prize collection, with one CoinData per entry in GameManager.CoinsList,
 * and replaces the file with it. LoadData returns the deserialized object, or null when the file
 * does not exist. PlayerPrefs.txt in the same folder marks the older format: Convert only reports
 * whether it exists, and DeleteData removes it.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;
using System;
using System.IO;

public class SaveManager {

	/// <summary>
	/// SaveManager has no instance fields, so this shared instance and any created with new behave
	/// the same.
	/// </summary>
	static SaveManager _saveManager;
	public static SaveManager saveManager{
		get{
			if(_saveManager == null)
			{
				_saveManager = new SaveManager();
			}
			return _saveManager;
		}
	}

	public void SaveData(GameManager manager, ScoreData scoreData, PrizeRootTypeList prizeList)
	{
		CreateData(manager, scoreData, prizeList);
	}

	public UserData LoadData()
	{
		UserData userData = null;
		// A missing file leaves userData null, which LoadFromUserData reads as having no save.
		if(File.Exists(savePath))
		{
			StreamReader reader = new StreamReader(savePath);
			string streamJson = reader.ReadToEnd();
			userData = JsonReader.Deserialize<UserData>(streamJson);
			reader.Close();
		}
		return userData;
	}

	static string savePath{
		get{
			return Application.persistentDataPath + "/PlayerData.txt";
		}
	}

	/// <summary>
	/// Returns true exactly when PlayerData.txt does not exist.
	/// </summary>
	public bool FirstPlay()
	{
		bool isFirst = true;
		if(File.Exists(savePath))
		{
			isFirst = false;
		}
		return isFirst;
	}



	void CreateData(GameManager manager, ScoreData scoreData, PrizeRootTypeList prizeList)
	{
		UserData userData = new UserData();
		
		userData.Mute = manager.Mute;
		userData.PauseTime = manager.GetPauseTime();

		userData.Level = scoreData.Level;
		// Local time as an invariant-culture string, parsed back by AddCoinsFromTime for the
		// away-time refill.
		userData.LastExitTime = SaveTime();
		userData.CoinsCount = scoreData.CoinsCount;
		userData.Score = scoreData.Score;

		if(prizeList != null)
			userData.PrizeCollection = prizeList;

		if(manager.CoinsList.Count > 0)
		{

			for(int i = 0; i < manager.CoinsList.Count; i++)
			{
				CoinData coinData = new CoinData();

				coinData.CoinName = "Coin " + i.ToString();
				// The enum values are stored as ints, and LoadFromUserData passes them back to
				// CreateCoin as ints.
				coinData.CoinType = (int)manager.CoinsList[i].coinType;
				coinData.PrizeType = (int)manager.CoinsList[i].prizeType;
				coinData.PrizeSubType = (int)manager.CoinsList[i].prizeSubType;
				
				Vector3 pos = manager.CoinsList[i].transform.position;
				coinData.PositionX = pos.x;
				coinData.PositionY = pos.y;
				coinData.PositionZ = pos.z;

				Quaternion rot = manager.CoinsList[i].transform.rotation;
				coinData.RotationX = rot.x;
				coinData.RotationY = rot.y;
				coinData.RotationZ = rot.z;
				coinData.RotationW = rot.w;
				
				if(coinData != null)
					userData.Coins.Add(coinData);
			}
		}

		if(userData != null)
		{
			JsonWriterSettings settings = new JsonWriterSettings();
			settings.PrettyPrint = true;
			JsonDataWriter dataWriter = new JsonDataWriter(settings);
			
			StringWriter objStr = new StringWriter();
			dataWriter.Serialize(objStr, userData);
			
			string streamJson = objStr.ToString();
			// File.CreateText creates the file or truncates it, so each save replaces the whole
			// previous contents.
			StreamWriter writer = File.CreateText(savePath);
			writer.Write(streamJson);
			writer.Close();
		}
	}

	//Backward saving converting.
	static string convertPath{
		get{
			return Application.persistentDataPath + "/PlayerPrefs.txt";
		}
	}

	//Write for converting
	public bool Convert()
	{
		bool status = false;
		if(File.Exists(convertPath))
		{
			status = true;
		}
		return status;
	}

	public void DeleteData()
	{
		if(File.Exists(convertPath))
		{
			File.Delete(convertPath);
		}
	}

	private string SaveTime()
	{
		return System.DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture);
	}

}


/// <summary>
/// JsonFx serializes these public fields. CreateData never sets Notification or IsFirstPlay, so
/// they are written with their defaults, false and true.
/// </summary>
[System.Serializable]
public class UserData
{
	public bool Mute;
	public float PauseTime;
	public string Level;
	public string CoinsCount;
	public string Score;
	public PrizeRootTypeList PrizeCollection;
	public string LastExitTime;
	public bool Notification;
	public bool IsFirstPlay = true;

	/// <summary>
	/// Starts as an empty list, so CreateData can call Add and LoadFromUserData can read Count
	/// without a null check.
	/// </summary>
	public List<CoinData> Coins = new List<CoinData>();
    public UserData() {
    }
}

[System.Serializable]
public class CoinData
{
	public string CoinName;
	public int CoinType;
	public int PrizeType;
	public int PrizeSubType;
	public float PositionX;
	public float PositionY;
	public float PositionZ;
	public float RotationX;
	public float RotationY;
	public float RotationZ;
	public float RotationW;
}
