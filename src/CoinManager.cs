using UnityEngine;

/// <summary>
/// Makes coins from the prefab of their coin type, indexed by CoinBase.CoinType.
/// </summary>
public class CoinManager : MonoBehaviour {

	public GameObject[] CoinPrefabs;

	public CoinBase CreateCoin(int coinType, int prizeType, int prizeSubType, Vector3 position, Quaternion rotation){
		if(coinType < 0 || coinType >= CoinPrefabs.Length || CoinPrefabs[coinType] == null)
			return null;

		GameObject obj = Instantiate(CoinPrefabs[coinType], position, rotation) as GameObject;
		CoinBase coin = obj.GetComponent<CoinBase>();
		coin.coinType = (CoinBase.CoinType)coinType;
		coin.prizeType = prizeType;
		coin.prizeSubType = prizeSubType;
		return coin;
	}
}
