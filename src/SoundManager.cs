/*
 * Maps each SoundType to a clip set in the inspector and plays it, either through a temporary
 * AudioSource on this object or at a world position. Both play methods act only while
 * gameManager.Mute reads true, and they skip Sound_None and unassigned clips, since GetClip
 * returns null for those. GetSoundTypeOfCoin picks a collection sound from a coin's type. The two
 * length getters return clip durations, or 0 when the clip is unassigned.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so the last SoundManager to wake is the one other code reaches.
	/// </summary>
	public static SoundManager instance;
	private GameManager gameManager;

	public enum SoundType{
		Sound_None,
		Sound_BonusXPCollected,
		Sound_CoinOnTable,
		Sound_CoinCollected,
		Sound_GiantActivated,
		Sound_Levelup,
		Sound_PrizeGenerated,
		Sound_Regeneration,
		Sound_PrizeCollected,
		Sound_Shake,
		Sound_OpenWall,
		Sound_CloseWall,
	}
	[HideInInspector]
	private AudioSource source;
	public	AudioClip BonusCollected;
	public AudioClip CoinTable;
	public AudioClip CoinCollected;
	public AudioClip GiantActivated;
	public AudioClip LevelUp;
	public AudioClip PrizeGenerated;
	public AudioClip Regeneration;
	public AudioClip PrizeCollected;
	public AudioClip Shake;
	public AudioClip OpenWall;
	public AudioClip CloseWall;
	
	//use when collecting coin
	[HideInInspector]
	public SoundType soundType;

	void Awake(){
		instance = this;
		// Looked up once here, and both play methods read its Mute flag on every call.
		gameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
	}

	public void AudioPlay(SoundType type){
		if(gameManager.Mute){
			AudioClip audioClip = GetClip(type);
			if(audioClip == null)
				return;
			// A separate AudioSource per call lets sounds overlap without cutting each other off.
			// The source field only holds the newest one.
			source = gameObject.AddComponent<AudioSource>();
			source.clip = audioClip;
			source.Play();
			// Removes the added component once the clip's length has elapsed.
			Destroy(source, audioClip.length);
		}
	}

	AudioClip GetClip(SoundType type){
		AudioClip audioClip = null;
		switch(type){
		case SoundType.Sound_None:
			audioClip = null;
			break;
		case SoundType.Sound_BonusXPCollected:
			audioClip = BonusCollected;
			break;
		case SoundType.Sound_CoinOnTable:
			audioClip = CoinTable;
			break;
		case SoundType.Sound_CoinCollected:
			audioClip = CoinCollected;
			break;
		case SoundType.Sound_GiantActivated:
			audioClip = GiantActivated;
			break;
		case SoundType.Sound_Levelup:
			audioClip = LevelUp;
			break;
		case SoundType.Sound_PrizeGenerated:
			audioClip = PrizeGenerated;
			break;
		case SoundType.Sound_Regeneration:
			audioClip = Regeneration;
			break;
		case SoundType.Sound_PrizeCollected:
			audioClip = PrizeCollected;
			break;
		case SoundType.Sound_Shake:
			audioClip = Shake;
			break;
		case SoundType.Sound_OpenWall:
			audioClip = OpenWall;
			break;
		case SoundType.Sound_CloseWall:
			audioClip = CloseWall;
			break;
		}
		return audioClip;
	}

	/// <summary>
	/// Coin types not listed fall through to Sound_CoinOnTable. GiantCoin maps to Sound_None, which
	/// GetClip turns into null, so nothing plays.
	/// </summary>
	public SoundType GetSoundTypeOfCoin(CoinBase _coinBase)
	{
		if(_coinBase.coinType == CoinBase.CoinType.BasicCoin)
		{
			return SoundType.Sound_CoinCollected;
		}
		else if(_coinBase.coinType == CoinBase.CoinType.CoinPrize)
		{
			return SoundType.Sound_PrizeCollected;
		}
		else if(_coinBase.coinType == CoinBase.CoinType.GiantCoin){
			return SoundType.Sound_None;
		}
		else if(_coinBase.coinType == CoinBase.CoinType.XP15)
		{
			return SoundType.Sound_BonusXPCollected;
		}
		else if(_coinBase.coinType == CoinBase.CoinType.CoinWall){
			return SoundType.Sound_OpenWall;
		}

		return SoundManager.SoundType.Sound_CoinOnTable;
	}

	public void PlayPointSound(SoundType type, Vector3 pos){
		if(gameManager.Mute){
			AudioClip audioClip = GetClip(type);
			if(audioClip != null){
				// PlayClipAtPoint creates its own temporary source at pos, so this path leaves no
				// components on this object.
				AudioSource.PlayClipAtPoint(audioClip, pos);
			}
		}
	}

	public float GetPrizeSoundLenght()
	{
		float time = 0;
		if(PrizeCollected != null)
		{
			time = PrizeCollected.length;
		}
		return time;
	}

	public float GetLevelUpSoundLenght()
	{
		float time = 0;
		if(LevelUp != null)
		{
			time = LevelUp.length;
		}
		return time;
	}
}
