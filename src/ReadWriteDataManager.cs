/*
 * Restores and stores the player's state by passing data between the scene managers and
 * SaveManager. Start finds GameManager, SoundManager, CoinManager, ScoreManager and PrizeManager
 * once, and the save and load methods rely on those references. LoadFromUserData reads from one of
 * two sources. If the older per-key file exists, values come from MyPlayerPrefs and that file is
 * then deleted. Otherwise the JSON UserData is read and its level, coin counter, score, table
 * coins and prize collection go to their managers, with the coin counter topped up for the time
 * the player was away.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Text;
using JsonFx.Json;

public class ReadWriteDataManager : MonoBehaviour {
	private GameManager gameManager;
	private SoundManager soundManager;
	private CoinManager coinManager;
	private SaveManager saveManager;
	private ScoreManager scoreManager;
	private PrizeManager prizeManager;

	// Use this for initialization
	void Start (){
		gameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
		if(gameManager == null)
			Debug.LogError("GameManager is not found!");

		soundManager = FindObjectOfType(typeof(SoundManager)) as SoundManager;
		if(soundManager == null)
			Debug.LogError("SoundManager is not found!");

		coinManager = FindObjectOfType(typeof(CoinManager)) as CoinManager;
		if(coinManager == null)
			Debug.LogError("CoinManager is not found!");

		// SaveManager is a plain class rather than a scene component, so it is created here
		// instead of looked up. LoadFromUserData repeats the check in case it runs before Start.
		if(saveManager == null)
			saveManager = new SaveManager();

		scoreManager = FindObjectOfType(typeof(ScoreManager)) as ScoreManager;
		if(scoreManager == null)
			Debug.LogError("ScoreManager is not found!");

		prizeManager = FindObjectOfType(typeof(PrizeManager)) as PrizeManager;
		if(prizeManager == null)
			Debug.LogError("PrizeManager is not found!");

		// Keeps this object, and the manager references cached above, alive across scene loads.
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// Needs Start to have run first, because scoreManager and prizeManager are used here without
	/// checks.
	/// </summary>
	public void SaveToUserData(){
		if(saveManager != null)
			saveManager.SaveData(gameManager, scoreManager.GetScoreData(), prizeManager.GetPrizeCollection());
	}

	/// <summary>
	/// Returns true when either source supplied data. When neither file exists it returns false and
	/// leaves every manager unchanged.
	/// </summary>
	public bool LoadFromUserData(){

		if(saveManager == null)
			saveManager = new SaveManager();
		
		bool status = false;
		//Backward save format transition.
		if(saveManager != null)
		{
			// The older format wins whenever its file exists, so the JSON file is ignored until
			// LoadFromPlayerPrefs deletes that file.
			if(saveManager.Convert()){
				//it is converting
				status = true;
				LoadFromPlayerPrefs();
			}
			else {
				UserData loadData = saveManager.LoadData();
				if(loadData != null){
					status = true;
					gameManager.Mute = loadData.Mute;
					gameManager.SetPauseTime(loadData.PauseTime);
					
					ScoreData scoreData = new ScoreData();
					scoreData.Level = loadData.Level;
					// Tops up the saved counter using the time of the last save, which SaveManager
					// writes as an invariant-culture local time.
					scoreData.CoinsCount = AddCoinsFromTime(loadData.CoinsCount, loadData.LastExitTime);
					scoreData.Score = loadData.Score;
					scoreManager.SetScoreLoadData(scoreData);
					
					//if saved coins is exist, load coins.
					if(loadData.Coins.Count > 0){
						for(int i = 0; i < loadData.Coins.Count; i++){
							CoinData coinData = loadData.Coins[i];
							Vector3 pos = new Vector3(coinData.PositionX, coinData.PositionY, coinData.PositionZ);
							Quaternion rot = new Quaternion(coinData.RotationX, coinData.RotationY, coinData.RotationZ, coinData.RotationW);
							CoinBase coin = coinManager.CreateCoin(coinData.CoinType, coinData.PrizeType, coinData.PrizeSubType, pos, rot);
							if(coin != null){			
								coin.soundIsPlay = true;
								coin.EnableParticle(false);
								coin.EnableGiantProcessed(true);
								gameManager.AddCoin(coin);
							}
						}
					}
					
					//set prize collection
					prizeManager.SetPrizeCollection(loadData.PrizeCollection);
				}
			}
		}
		return status;
	}

	/// <summary>
	/// Counts of 40 or more are returned unchanged. Below 40, one coin is added per full 300
	/// seconds since the saved time, capped at 40. For example, "35" saved 1000 seconds ago gives
	/// 1000/300 = 3 and returns "38", while 2000 seconds gives 35+6 = 41, capped to "40". Both
	/// strings must parse, since Convert throws a FormatException otherwise.
	/// </summary>
	string AddCoinsFromTime(string _count, string time)
	{
		string result = _count;
		int curCount = Convert.ToInt32(_count);
		
		//When i exit, CoinsCount is 40 coins.
		if(curCount < 40)
		{
			//fist saved time
			DateTime saveTime = Convert.ToDateTime(time, System.Globalization.CultureInfo.InvariantCulture);
			// Uses local time to match SaveTime, which also writes DateTime.Now.
			DateTime curTime = DateTime.Now;
			int seconds = (int)(curTime - saveTime).TotalSeconds;
			int coins = seconds / 300;
			// A saved time later than now gives negative seconds, which are clamped so the count
			// never drops.
			if(coins < 0)
				coins = 0;
			int addCount = curCount + coins;
			
			if(addCount > 40)
				addCount = 40;
			result = addCount.ToString();
		}
		return result;
	}

	/// <summary>
	/// Reads the old per-key format. A stored coin_count of 0 still loads score and prizes and
	/// deletes the old file.
	/// </summary>
	private void LoadFromPlayerPrefs(){
		Debug.Log("+++++Loading global player prefs++++");
		gameManager.Mute=MyPlayerPrefs.GetBool("mute");
		int coinsCount = MyPlayerPrefs.GetInt("coin_count");
		if(coinsCount == 0)
		{
			Debug.Log("Coin count is not saved.");
		}
		
		ScoreData scoreData = new ScoreData();
		scoreData.Level = MyPlayerPrefs.GetInt("level").ToString();
		scoreData.CoinsCount = MyPlayerPrefs.GetInt("available_coins").ToString();
		scoreData.Score = MyPlayerPrefs.GetInt("score").ToString();
		scoreManager.SetScoreLoadData(scoreData);
		
		// Reads coin0 through coin{coin_count-1}. The three type keys default to 0 when missing.
		for(int i = 0; i < coinsCount; i++){
			string str="coin" + i.ToString();
			string type = str + "_cointype";//coin_cointype
			int cointype = MyPlayerPrefs.GetInt( type, 0);
			
			type = str + "_prizetype";
			int prizetype = MyPlayerPrefs.GetInt(type, 0);
			
			type = str + "_prizesubtype";
			int prizesubtype = MyPlayerPrefs.GetInt(type, 0);
			
			type = str + "_posx";
			// The struct is declared without new, so all three components must be assigned before
			// it is used, and they are.
			Vector3 position;
			position.x = MyPlayerPrefs.GetFloat(type);
			type = str + "_posy";
			position.y = MyPlayerPrefs.GetFloat(type);
			type = str + "_posz";
			position.z = MyPlayerPrefs.GetFloat(type);
			
			type = str + "_rotx";
			Quaternion rotation;
			rotation.x = MyPlayerPrefs.GetFloat(type);
			type = str + "_roty";
			rotation.y = MyPlayerPrefs.GetFloat(type);
			type = str + "_rotz";
			rotation.z = MyPlayerPrefs.GetFloat(type);
			type=str+"_rotw";
			rotation.w = MyPlayerPrefs.GetFloat(type);

			CoinBase coin = coinManager.CreateCoin(cointype, prizetype, prizesubtype, position, rotation);
			if(coin != null){
				coin.soundIsPlay = true;
				coin.EnableParticle(false);
				coin.EnableGiantProcessed(true);
				gameManager.AddCoin(coin);
			}
		}
		
		int countPrize1 =0;
		int countPrize2 = 0;
		string key = string.Empty;
		PrizeRootTypeList prizeCollection = new PrizeRootTypeList();
		// Reads a fixed grid of 10 root types by 4 subtypes from keys such as prize3_2. The inner
		// index chooses SubType1List to SubType4List, so SubTypeList must hold at least 10
		// entries.
		for(countPrize1 = 0; countPrize1 < 10; countPrize1++)
		{
			for(countPrize2 = 0; countPrize2 <4; countPrize2++)
			{
				key = "prize"+countPrize1.ToString()+"_"+countPrize2.ToString();
				switch(countPrize2)
				{
				case 0:
					prizeCollection.SubTypeList[countPrize1].SubType1List = MyPlayerPrefs.GetInt(key);
					break;
				case 1:
					prizeCollection.SubTypeList[countPrize1].SubType2List = MyPlayerPrefs.GetInt(key);
					break;
				case 2:
					prizeCollection.SubTypeList[countPrize1].SubType3List = MyPlayerPrefs.GetInt(key);
					break;
				case 3:
					prizeCollection.SubTypeList[countPrize1].SubType4List = MyPlayerPrefs.GetInt(key);
					break;
				}
				Debug.Log(key+": "+MyPlayerPrefs.GetInt(key));
			}
		}
		prizeManager.SetPrizeCollection(prizeCollection);
		
		// Removing the old file makes Convert return false, so every later load takes the JSON
		// path.
		if(saveManager != null)
			saveManager.DeleteData();
	}
}
