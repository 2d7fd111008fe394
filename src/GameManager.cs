using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the game mode, sound and the coins on the table, restores the game once every Start has
/// run and saves it on quit. It refills the tap bar once the player stops tapping, and moves the
/// pusher plate.
/// </summary>
public class GameManager : MonoBehaviour {

	public static GameManager instance;
	public static bool pausePlate;

	public enum GameMode{
		Playing,
		ViewMenu
	}
	public GameMode gameMode = GameMode.Playing;

	public bool Mute = true;
	private float pauseTime;

	public List<CoinBase> CoinsList = new List<CoinBase>();

	public TapZoneViewer TapZone;
	public GameObject ShopAlert;

	// Seconds without a tap before the bar refills and the hint comes back.
	public float WaitTime = 2f;
	private float lastTapTime;
	private bool isWaiting;

	public Transform Plate;
	public float PlateSpeed = 50f;
	public float PlateTravel = 100f;
	private float plateStartZ;
	private float plateDirection = 1f;

	private ReadWriteDataManager readWriteDataManager;
	private TapManager tapManager;

	void Awake(){
		instance = this;
	}

	void Start (){
		readWriteDataManager = FindObjectOfType(typeof(ReadWriteDataManager)) as ReadWriteDataManager;
		if(readWriteDataManager == null)
			Debug.LogError("ReadWriteDataManager is not found!");

		tapManager = FindObjectOfType(typeof(TapManager)) as TapManager;
		if(tapManager == null)
			Debug.LogError("TapManager is not found!");

		if(Plate)
			plateStartZ = Plate.position.z;

		// Runs after the Starts of this frame, when every manager is found.
		Invoke("RestoreGame", 0f);
	}

	void RestoreGame(){
		if(!readWriteDataManager.LoadFromUserData())
			ScoreManager.instance.SetScoreLoadData(null);
	}

	void Update (){
		if(isWaiting && Time.time - lastTapTime >= WaitTime){
			isWaiting = false;
			tapManager.StartCoroutine(tapManager.EnableBar());
			SetTapZoneState(true);
		}

		if(Plate && !pausePlate){
			Vector3 pos = Plate.position;
			pos.z += plateDirection * PlateSpeed * Time.deltaTime;
			if(pos.z >= plateStartZ + PlateTravel || pos.z <= plateStartZ)
				plateDirection = -plateDirection;
			Plate.position = pos;
		}
	}

	void OnApplicationQuit(){
		readWriteDataManager.SaveToUserData();
	}

	public void SetPauseTime(float time){
		pauseTime = time;
	}

	public float GetPauseTime(){
		return pauseTime;
	}

	public void AddCoin(CoinBase coin){
		CoinsList.Add(coin);
	}

	public void SetTapZoneState(bool enable){
		if(TapZone != null)
			TapZone.SetTouch(enable);
	}

	public void SetZeroWait(){
		lastTapTime = Time.time;
		isWaiting = true;
	}

	public void ShopAlertView(){
		if(ShopAlert != null)
			ShopAlert.SetActive(true);
	}
}
