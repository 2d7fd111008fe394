/*
 * Keeps level, coin counter and level progress in the text of three UILabels, which also serve as
 * the state. Score has the form "current/max", and every read splits it at the first '/'.
 * SetScoreLoadData fills the labels from saved data or first-play defaults and takes
 * currentLevelMaxCoins from the label. SetScoreCoinsUp adds to the current score, and once it
 * reaches the max LevelUp raises the level. LevelUp computes the next cumulative max, moves the
 * slider, swaps textures every 10th level, plays a sound and reports to AdManager. The slider
 * shows progress within the current level only.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {

	public static ScoreManager instance = null;

	/// <summary>
	/// The first-play maximum, equal to oneDefault in CalculateLevelCoins.
	/// </summary>
	private int targetStartScore = 100;

	#region EVENT MANAGEMENTS UIs
	public UILabel CoinsCount;

	public UILabel Level;
	public UILabel Score;

	private int currentCoins;
	private int currentLevelMaxCoins;
	private int oldLevelMaxCoins;

	private InfoViewManager infoViewManager;
	#endregion
	#region BLOCK TEXTUREs
	public MeshRenderer BackGraoundPlaneMesh;
	public MeshRenderer[] SideBoardmesh;
	public MeshRenderer[]	baseMesh;
	public MeshRenderer[]	MovingPlatemesh;

	public Texture2D[] BackgroundTextures;
	public Texture2D[] SideBoardTextures;
	public Texture2D[] BaseTextures;
	public Texture2D[] MovingPlatesTextures;
	/// <summary>
	/// Index into the texture arrays, stored under the PlayerPrefs key "CurrentLevel". It is shared
	/// by every instance because it is static.
	/// </summary>
	static int CrLevel;
	#endregion
	#region SLIDER
	public UISlider LevelSlider;
	#endregion
	#region REGEN GIANT PROPERTIES
	/// <summary>
	/// Counts how many times isBasicLevel returned true in the current level; it is reset on each
	/// level up.
	/// </summary>
	int nGiantCount = 0;
	#endregion
	// Use this for initialization
	void Awake(){

		instance = this;
			
		infoViewManager = FindObjectOfType(typeof(InfoViewManager)) as InfoViewManager;
		if(infoViewManager == null)
			Debug.LogError("InfoViewManager is not found!");
		DontDestroyOnLoad(this);
		ChangeLevelTextures();
	}

	//textures changing
	public void ChangeLevelTextures()
	{
		// An index below 10 selects that entry from every texture array, so each array needs
		// enough entries for it. An index of 10 or more is reset to 0 and saved, but textures are
		// not changed in this call.
		CrLevel =  PlayerPrefs.GetInt("CurrentLevel");
		if(CrLevel<10){
			BackGraoundPlaneMesh.material.mainTexture = BackgroundTextures[CrLevel];
			foreach(MeshRenderer mobj in SideBoardmesh)
			{
				mobj.material.mainTexture = SideBoardTextures[CrLevel];
			}
			foreach(MeshRenderer mobj in baseMesh)
			{
				mobj.material.mainTexture =  BaseTextures[CrLevel];
			}
			foreach(MeshRenderer mobj in MovingPlatemesh)
			{
				mobj.material.mainTexture =  MovingPlatesTextures[CrLevel];
			}
		}else{
			CrLevel = 0;
			PlayerPrefs.SetInt("CurrentLevel",CrLevel);
		}
	}
	//main
	void Start () {

		// Invoke calls InitLevelBar by name, one second after Start.
		Invoke("InitLevelBar",1);
	}
	/// <summary>
	/// Inits the level bar.
	/// </summary>
	public void InitLevelBar()
	{
		if(Score.text != string.Empty)
		{
			string _score = Score.text;
			// IndexOf returns -1 when there is no '/', and Substring then throws, so the label
			// must already hold the "current/max" form.
			string scoreCurr = _score.Substring(0, _score.IndexOf('/'));
			string scoreMax = _score.Substring(_score.IndexOf('/')+1, _score.Length - _score.IndexOf('/')-1);
			SetScoreTexture(System.Convert.ToInt32(Level.text), System.Convert.ToInt32(scoreCurr), System.Convert.ToInt32(scoreMax));
		}
	}
	
	int SetLevel(){
		int result = 0;

		if(Level)
		{
			int level = System.Convert.ToInt32(Level.text);
			level ++;
			result = level;
			Level.text = level.ToString();
		}
		else
		{
			Debug.LogError("Level Label is not assigned!");
		}

		return result;
	}
	/// <summary>
	/// Sets the score coins up.
	/// </summary>
	/// <param name="_count">_count  is the number of coins for adding currentcoins</param>

	public void SetScoreCoinsUp(int _count)
	{
		// For example, "95/100" with _count 7 gives 102. Because 102 ≥ 100, LevelUp(102, 100) runs
		// and the label becomes "102/203".
		if(Score.text != string.Empty)
		{
			string _score = Score.text;
			string scoreCurr = _score.Substring(0, _score.IndexOf('/'));
			string scoreMax = _score.Substring(_score.IndexOf('/')+1, _score.Length - _score.IndexOf('/')-1);
			int count = System.Convert.ToInt32(scoreCurr);
			count += _count;
			
			currentCoins = count;
			
			SetScoreTexture(System.Convert.ToInt32(Level.text), count, currentLevelMaxCoins);

			Score.text = count.ToString() + "/" + currentLevelMaxCoins.ToString();

			// The max is checked once per call, so one call raises the level by at most one.
			if(count >= currentLevelMaxCoins)
			{
				nGiantCount= 0;
				LevelUp(count, currentLevelMaxCoins);
				infoViewManager.ViewLevelUp();
			} 
		}
		else
		{
			Debug.LogError("Score Label is not assigned!");
		}
	}

	public void SetCoinsCount(){
		if(CoinsCount)
		{
			int count = System.Convert.ToInt32(CoinsCount.text);
			count ++;
			CoinsCount.text = count.ToString();
		}
		else
		{
			Debug.LogError("CoinsCount Label is not assigned!");
		}
	}

	public void SetPartyCoinsCount(int _count){
		if(CoinsCount)
		{
			int count = System.Convert.ToInt32(CoinsCount.text);
			count += _count;
			CoinsCount.text = count.ToString();
		}
		else
		{
			Debug.LogError("CoinsCount Label is not assigned!");
		}
	}

	public int GetCoinsCount(){
		return System.Convert.ToInt32(CoinsCount.text);
	}

	public int GetCurCount(){
		string _score = Score.text;
		string scoreCurr = _score.Substring(0, _score.IndexOf('/'));
		int coinCurrent = System.Convert.ToInt32(scoreCurr);
		return coinCurrent;
	}

	public int GetLevelMaxCoinsCount(){
		return currentLevelMaxCoins;
	}

	public void SetScoreLoadData(ScoreData scoreData)
	{
		if(scoreData != null)
		{
			Level.text = scoreData.Level;
			CoinsCount.text = scoreData.CoinsCount;
			Score.text = scoreData.Score;
			
			string curScore;
			try{
				// A saved score without '/' throws here. The catch then rebuilds the max by
				// running CalculateLevelCoins for each earlier level, so currentLevelMaxCoins
				// builds up from 0. For example, level "2" with score "150" gives 100 after level
				// 1, then 100+100+3 = 203, and the label becomes "150/203".
				curScore = Score.text.Substring(0, Score.text.IndexOf('/'));
			}
			catch{
				string curLevel = Level.text;
				if(curLevel != string.Empty)
				{
					Debug.Log (curLevel);
					// The max of each level before this one, from level 1 up.
					for(int i = 1; i < int.Parse(curLevel); i++)
						currentLevelMaxCoins = CalculateLevelCoins(i);
					int score = CalculateLevelCoins(int.Parse(curLevel));
					Score.text = Score.text + "/" + score.ToString();
				}
			}
		}
		else
		{
			//When first play, default set.
			Level.text = "1";
			
			// A paid player starts with 100 coins, and anyone else starts with 42.
			if(AdManager.instance.isPaid == AdManager.IsPaid.Yes)
				CoinsCount.text = "100";
			else
				CoinsCount.text = "42";
			
			Score.text = "0/" + targetStartScore;
			currentCoins = 0;
		}
		
		if(Score.text != string.Empty)
		{
			string _score = Score.text;
			string scoreCurr = _score.Substring(0, _score.IndexOf('/'));
			string scoreMax = _score.Substring(_score.IndexOf('/')+1, _score.Length - _score.IndexOf('/')-1);
			int count = System.Convert.ToInt32(scoreCurr);
			// After any load, the max always comes from the label, so the label and the field
			// agree.
			currentLevelMaxCoins = System.Convert.ToInt32(scoreMax);
			
			SetScoreTexture(System.Convert.ToInt32(Level.text), count, currentLevelMaxCoins);
			
		}
	}

	public ScoreData GetScoreData(){
		ScoreData scoreData = new ScoreData();
		scoreData.Level = Level.text;
		scoreData.CoinsCount = CoinsCount.text;
		scoreData.Score = Score.text;
		return scoreData;
	}

	void SetScoreTexture(int level, int coins, int levelCoins)
	{
		// Uses the currentLevelMaxCoins field rather than the levelCoins argument, so callers must
		// set that field first, as LevelUp does.
		oldLevelMaxCoins = this.CalculateOldMaxCoinsCount(level);
		
		float curCoinsCount = coins - oldLevelMaxCoins;
		float levelCoinsCount = levelCoins - oldLevelMaxCoins;
		// For example, at level 2 with max 203, old = 203-100-3 = 100. A score of 150 then gives
		// 0.9*50/103 ≈ 0.44, so the bar tops out at 0.9 of its range.
		LevelSlider.value = 0.9f * curCoinsCount/levelCoinsCount;

	}

	void LevelUp(int count, int currentLevelCoins)
	{	
		// Computed before SetLevel changes the label, while currentLevelMaxCoins still holds the
		// old max, so the new max is old + 100 + 3*level. From level 1 with max 100, the result is
		// 203.
		int _coins = CalculateLevelCoins(System.Convert.ToInt32(Level.text) + 1);
		int _level = SetLevel();
		//textures change after level 10 for every 10 level
		if(_level%10 == 0){
			CrLevel++;
			PlayerPrefs.SetInt("CurrentLevel",CrLevel);
			ChangeLevelTextures();
		}

		// The current count is kept, so coins past the old max count toward the new level.
		Score.text = count.ToString() + "/" + _coins.ToString();
		currentLevelMaxCoins = _coins;

		SetScoreTexture(_level, count, _coins);
		
		//Playing sound when level up.
		if(SoundManager.instance)
		{
			SoundManager.SoundType soundType = SoundManager.SoundType.Sound_Levelup;
			SoundManager.instance.PlayPointSound(soundType, transform.position);
		}
		AdManager.instance.ReportData(GetCurCount());
	}

	/// <summary>
	/// Returns currentLevelMaxCoins + 100 + 3*(level-1); any level of 1 or below adds nothing
	/// beyond 100. Because the field is included, the result is a running total and depends on when
	/// this is called.
	/// </summary>
	int CalculateLevelCoins(int level)
	{
		int coins = 0;

		int plus = 3;
		int other = 0;
		int oneDefault = 100;

		for(int i = 1; i < level; i++) {
			other += plus;
		}

		coins = currentLevelMaxCoins + oneDefault + other;

		return coins;
	}

	/// <summary>
	/// Calculates the old max coins count.
	/// </summary>
	/// <returns>The old max coins count.</returns>
	/// <param name="level">Currently level.</param>
	int CalculateOldMaxCoinsCount(int level)
	{
		int coins = 0;
		
		int plus = 3;
		int other = 0;
		int oneDefault = 100;
		
		for(int i = 1; i < level; i++) {
			other += plus;
		}

		coins = currentLevelMaxCoins - oneDefault - other;
		return coins;
	}

	public bool isBasicLevel()
	{
		// The maxes run 100, 203, 309 and then 418, so only the first three levels can return
		// true.
		if(currentLevelMaxCoins >= 310)
			return false;

		// Random.Range with int bounds excludes the upper one, so giant is 0, 1 or 2, which gives
		// a one-in-three chance, up to four times per level.
		int giant = Random.Range(0, 3);

		if(giant == 1 && nGiantCount < 4)
		{
			nGiantCount++;
			return true;
		}

		return false;
	}
}

/// <summary>
/// Holds copies of the three label texts, moving them between ScoreManager and the save code.
/// </summary>
public class ScoreData
{
	public string Level;
	public string CoinsCount;
	public string Score;
}
