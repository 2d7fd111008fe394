using UnityEngine;

/// <summary>
/// Shows the level-up view for the length of the level-up sound.
/// </summary>
public class InfoViewManager : MonoBehaviour {

	public GameObject LevelUpView;

	public void ViewLevelUp(){
		LevelUpView.SetActive(true);
		Invoke("HideLevelUp", SoundManager.instance.GetLevelUpSoundLenght());
	}

	void HideLevelUp(){
		LevelUpView.SetActive(false);
	}
}
