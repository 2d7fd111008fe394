/*
 * Spins a prize wheel with a small velocity model stepped in FixedUpdate and switches its buttons
 * and panels. InitWeelMode puts GameManager into ViewMenu and hides ClosePanel. StartWeel
 * accelerates the wheel toward 360 degrees per second. StopWeel switches to braking, scaled by a
 * factor that shrinks as the wheel slows. At zero velocity the pin is shown and
 * TriggerEnter.DetectColliderOnce is set. ViewText shows the amount won, and three seconds later
 * CloseWeel restores the buttons, the panels and Playing mode. The state moves Start, Spinning,
 * Stoped, Stop, and CloseWeel returns it to Start.
 */
using UnityEngine;

public class SpinWeelManager : MonoBehaviour
{
	public static SpinWeelManager instance;
	public UIButton StartButton;
	public UIButton StopButton;

	public int[] coinsCount;

	private float angleVelocity;
	private float angleAcceleration;
	private float angleCurrent;
	private float maxVelocity;

	private float prevTime;

	enum ActionState{
		Start = 0,
		Spinning,
		Stoped,
		Stop
	}
	
	private ActionState actionState;
	private float factor;
	private float time;
		
	public Transform texture_wheel;
	public GameObject texture_wheel_bg;
	public GameObject texture_pin;
	public	UILabel ViewerText;
	public GameObject SpeenWeel;
	public GameObject[] ClosePanel;

	/// <summary>
	/// The per-step rotation applied to texture_wheel, smoothed in WeelRun.
	/// </summary>
	private float Anglenew;

	// Use this for initialization
	void Awake(){
		instance = this;
	}	
	
	public void InitWeelMode(){
		if(GameManager.instance)		
			GameManager.instance.gameMode = GameManager.GameMode.ViewMenu;
		
		angleVelocity = 0;
		angleAcceleration = 0f;
		angleCurrent = 0;
		actionState = ActionState.Start;
		
		if(ClosePanel.Length > 0)
		{
			foreach(GameObject obj in ClosePanel)
			{
				obj.SetActive(false);
			}
		}
	}

	/// <summary>
	/// StartButton starts the wheel, and any other value stops it.
	/// </summary>
	public void SetState(WeelButton.Init init){
		if(init == WeelButton.Init.StartButton){
			StartWeel();
		}else{
			StopWeel();
		}
	}

	public void StartWeel(){
		texture_pin.SetActive(false);
		if(StartButton != null){
			StartButton.transform.gameObject.SetActive(false);
		}
		if(StopButton != null){
			StopButton.transform.gameObject.SetActive(true);
		}
		actionState = ActionState.Spinning;
		angleVelocity = 0;
		angleAcceleration = 250f;		
		maxVelocity = 360;
		time = Time.time;
	}
	//angleAcceleration = -180f : angleAcceleration -> determines angular deceleration
	public void StopWeel(){
		// Only acts while spinning, so pressing stop before a start, or a second time, does
		// nothing.
		if(actionState == ActionState.Spinning){
			actionState = ActionState.Stoped;
			angleAcceleration = -180f;
		}
	}

	void WeelRun(bool run){
		if(run){
			prevTime = time;
			time = Time.time; 
			
			// In FixedUpdate, Time.time moves by the fixed step. While spinning, with factor 0.5
			// and a 0.02 second step, velocity grows by 2.5 per step and reaches the 360 cap after
			// 144 steps.
			angleVelocity += (time - prevTime) * angleAcceleration * factor;
			if(angleVelocity >= maxVelocity){
				angleVelocity = maxVelocity;
			}
			angleCurrent += angleVelocity * (time - prevTime);
			Anglenew += angleVelocity * (time - prevTime);
			if(angleCurrent >= 360){					
				// The wrap casts to int before the modulo, so the fractional degrees are dropped.
				int count = (int)angleCurrent;
				count %= 360;
				angleCurrent = count;
				Anglenew = count;
				angleCurrent += angleVelocity * (time - prevTime);
				Anglenew += angleVelocity * (time - prevTime);
				
			}
			
		}
		// Halving after the add makes the step 0.5*(previous + velocity*dt). With run false only
		// the halving happens, so the wheel keeps turning by ever smaller amounts as it settles.
		Anglenew = Anglenew*0.5f;
		texture_wheel.Rotate(Vector3.back * ( -Anglenew ) );
	}

	//rotate background frame and texture here
	void RotateTexture(GameObject Obj, float _angle)
	{	
		Obj.transform.Rotate(0, 0, angleCurrent);
	}

	void FixedUpdate(){
		if(actionState == ActionState.Spinning){
			factor = 0.5f;
			WeelRun(true);
		}else if(actionState == ActionState.Stoped){
			// At 100 or more, the factor left from Spinning, 0.5, stays in effect. From 360 with a
			// 0.02 second step, velocity falls by 1.8 per step until it drops below 100, and then
			// by 0.36.
			if(angleVelocity < 5){
				factor = 0.07f;
			}else if(angleVelocity < 10){
				factor = 0.085f;
			}else if(angleVelocity < 100){
				factor = 0.1f;
			}
			WeelRun(true);
			// Clamping to 0 lets the equality test below end the spin instead of missing zero.
			if(angleVelocity < 0){
				angleVelocity = 0;
			}
			if(angleVelocity == 0){
				actionState = ActionState.Stop;
				TriggerEnter.DetectColliderOnce = true;
				texture_pin.SetActive(true);
			}
		}else if(actionState == ActionState.Stop){
			WeelRun(false);
		}		
	}

	public void ViewText(int _coinsCount)
	{
		if(ViewerText != null)
		{
			ViewerText.transform.gameObject.SetActive(true);
			ViewerText.text = "You just won " + _coinsCount + " coins!";
			// Invoke calls CloseWeel by name, three seconds after the message appears.
			Invoke("CloseWeel", 3f);
		}
	}

	void CloseWeel()
	{
		if(ViewerText != null)
		{
			ViewerText.transform.gameObject.SetActive(false);
		}
		
		if(StartButton != null){
			StartButton.transform.gameObject.SetActive(true);
		}
		if(StopButton != null){
			StopButton.transform.gameObject.SetActive(false);
		}
		if(SpeenWeel != null)
		{
			SpeenWeel.gameObject.SetActive(false);
			if(ClosePanel.Length > 0)
			{
				foreach(GameObject obj in ClosePanel)
				{
					obj.SetActive(true);
				}
			}
		}
		if(GameManager.instance){
			GameManager.instance.gameMode = GameManager.GameMode.Playing;
		}
		
		// Returning to Start makes StopWeel ignore presses until StartWeel runs again.
		actionState = ActionState.Start;
	}
}
