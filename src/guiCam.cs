/*
 * Shows guiCamera's view as a small on-screen inset.
 */
using UnityEngine;

public class guiCam : MonoBehaviour {
	
	
	RenderTexture rt;
	public Camera guiCamera;

	
	
	// Use this for initialization
	
	void Start () {
		rt = new RenderTexture(Screen.width, Screen.height, 24);
				guiCamera.targetTexture = rt;
		
	 }

	void OnDestroy () {
		Destroy(rt);
	}

void OnGUI()
	
	{
		GUI.depth =-5001;
 		// Integer division applies before scaling: at 1920x1080 the rect is x 256, y 934.2, 320 by
 		// 135.
 		GUI.DrawTexture(new Rect(Screen.width *4/30,Screen.height /20 * 17.3f, Screen.width/6, Screen.height /8), rt);
} 
}
