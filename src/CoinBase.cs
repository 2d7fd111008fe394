using UnityEngine;

/// <summary>
/// A coin on the table. Types are saved as ints, so CoinType's order must not change.
/// </summary>
public class CoinBase : MonoBehaviour {

	public enum CoinType{
		BasicCoin,
		CoinPrize,
		GiantCoin,
		XP15,
		CoinWall
	}

	public CoinType coinType;
	public int prizeType;
	public int prizeSubType;

	[HideInInspector]
	public bool soundIsPlay;
	[HideInInspector]
	public bool particleEnabled = true;
	[HideInInspector]
	public bool giantProcessed;

	public void EnableParticle(bool enable){
		particleEnabled = enable;
	}

	public void EnableGiantProcessed(bool enable){
		giantProcessed = enable;
	}
}
