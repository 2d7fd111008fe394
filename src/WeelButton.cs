using UnityEngine;

/// <summary>
/// The spin wheel's Start and Stop buttons; NGUI sends OnClick to a clicked button.
/// </summary>
public class WeelButton : MonoBehaviour {

	public enum Init{
		StartButton,
		StopButton
	}
	public Init init;

	void OnClick(){
		SpinWeelManager.instance.SetState(init);
	}
}
