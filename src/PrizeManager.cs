/*
 * Holds the prize collection as one PrizeRootTypeList. The getter returns the held object itself,
 * so changes made through it change the collection, and the setter replaces it.
 */
using UnityEngine;

/// <summary>
/// Keeps the prize collection: counts of ten prize types by four subtypes.
/// </summary>
public class PrizeManager : MonoBehaviour {

	private PrizeRootTypeList prizeCollection = new PrizeRootTypeList();

	public PrizeRootTypeList GetPrizeCollection(){
		return prizeCollection;
	}

	public void SetPrizeCollection(PrizeRootTypeList collection){
		prizeCollection = collection;
	}
}

[System.Serializable]
public class PrizeRootTypeList
{
	public PrizeSubTypeList[] SubTypeList = new PrizeSubTypeList[10];

	/// <summary>
	/// Fills all ten slots so a new collection holds no null entries.
	/// </summary>
	public PrizeRootTypeList() {
		for(int i = 0; i < SubTypeList.Length; i++)
			SubTypeList[i] = new PrizeSubTypeList();
	}
}

[System.Serializable]
public class PrizeSubTypeList
{
	public int SubType1List;
	public int SubType2List;
	public int SubType3List;
	public int SubType4List;
}
