/*
 * In-race HUD controller: it wires the driving, sound, horn, light and pause buttons to
 * ButtonScript touch events and checks the shared GameConstants flags every frame to end a level.
 * Driving buttons set flags on the selected car's wheel scripts. When the timer runs out, or when
 * another script sets IsLevelFinished, Update brakes the car, pauses the timer, hides the controls
 * and slides in a result or rate dialog. Dialogs slide to the screen centre computed in Start.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class HudCameraScript : MonoBehaviour 
{
	public static bool SoundState;

	public GameObject RaceButton;
	public GameObject BrakeButton;	
	public GameObject HandBrakeButton; 
	public GameObject PauseButton;
	public GameObject SoundButton;
	public GameObject HornButton;	
	public GameObject LightsButton;
	public GameObject GameOverDialoge;
	public GameObject PauseDialoge;
	public GameObject ExitDialoge;
	public GameObject RateUsDialoge;
	
	public AudioClip HornSound;
	public AudioClip ButtonSound;
	public GameObject BgMusicGamePlay;
	
	public GameObject[] HeadLights;
	
	/// <summary>
	/// Headlights start on, so the first Lights press switches them off.
	/// </summary>
	bool IsHeadLights = true;
	/// <summary>
	/// True while the horn button is held; PlayHorn keeps replaying the clip until it turns false.
	/// </summary>
	bool IsHorn = false;

	
	public TimerScript TimerScriptObj;
	public CarControlScript CarControlScriptObj;
	public WheelAndroidScript WheelAndroidScriptObj;
	
	public GameObject LevelDialoge;
	public GameObject OtherControls;
	public GameObject InstructionDialoge;
	
	/// <summary>
	/// Four wheel-script arrays, each indexed by GameConstants.SelectedCar, so every array needs an
	/// entry for each selectable car.
	/// </summary>
	public WheelAndroidScript[] WheelAndroidScriptObj1;
	public WheelAndroidScript[] WheelAndroidScriptObj2;
	public WheelAndroidScript[] WheelAndroidScriptObj3;
	public WheelAndroidScript[] WheelAndroidScriptObj4;
	/// <summary>
	/// World-space point at the centre of the HUD camera's view; its x is the slide target for
	/// every dialog.
	/// </summary>
	Vector3 CenterPos;

	// Use this for initialization
	void Start () 
	{
	
		// Removes any object named BgMusic, so it does not play alongside the gameplay music.
		if(GameObject.Find("BgMusic"))
		{
			Destroy(GameObject.Find("BgMusic"));
		}
		
		if(PlayerPrefs.GetInt(GameConstants.Sound) == 1)
		{
			BgMusicGamePlay.GetComponent<AudioSource>().audio.Play();
		}
		AdNetworkScript.HideAdmobBanner();
		// Screen centre projected onto the HUD camera's near plane, e.g. pixel 400,240 on an 800
		// by 480 screen.
		CenterPos = GameObject.Find("HudCamera").camera.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, GameObject.Find("HudCamera").camera.nearClipPlane));
	
		// The game stays paused until InstructionDialogeScript closes the instructions and starts
		// the timer.
		GameConstants.IsGamePaused = true;
		InstructionDialoge.SetActive(true);
		iTween.MoveTo(InstructionDialoge,iTween.Hash("delay",1.0f, "x",CenterPos.x, "time",1.0f, "easeType","easeOutBack"));

		
		PauseButton.GetComponent<ButtonScript>().onTouchDown += PauseButtonClickEvent;
		PauseButton.GetComponent<ButtonScript>().onTouchEnd += PauseButtonReleaseEvent;
		
		
		RaceButton.GetComponent<ButtonScript>().onTouchDown += RaceButtonClickEvent;
		RaceButton.GetComponent<ButtonScript>().onTouchEnd += RaceButtonReleaseEvent;
		
		BrakeButton.GetComponent<ButtonScript>().onTouchDown += BrakeButtonClickEvent;
		BrakeButton.GetComponent<ButtonScript>().onTouchEnd += BrakeButtonReleaseEvent;
		
		HandBrakeButton.GetComponent<ButtonScript>().onTouchDown += HandBrakeButtonClickEvent;
		HandBrakeButton.GetComponent<ButtonScript>().onTouchEnd += HandBrakeButtonReleaseEvent;

		
		SoundButton.GetComponent<ButtonScript>().onTouchDown += SoundButtonClickEvent;
		SoundButton.GetComponent<ButtonScript>().onTouchEnd += SoundButtonReleaseEvent;
		
		HornButton.GetComponent<ButtonScript>().onTouchDown += HornButtonClickEvent;
		HornButton.GetComponent<ButtonScript>().onTouchEnd += HornButtonReleaseEvent;
		
		LightsButton.GetComponent<ButtonScript>().onTouchDown += LightsButtonClickEvent;
		LightsButton.GetComponent<ButtonScript>().onTouchEnd += LightsButtonReleaseEvent;
	}
	
	// Update is called once per frame
	void Update () 
	{		
		
		// A timeout counts only while the level is running. It sets IsLevelFinished, so the block
		// below runs in the same frame, but it also clears IsLevelRunning, so no level is
		// unlocked.
		if(((TimerScriptObj.GetIsTimeOver())) && GameConstants.IsLevelRunning)
		{
			GameConstants.IsLevelFinished = true;
			GameConstants.IsGameOver = true;
			GameConstants.IsLevelRunning = false;
		}
		
		 if(GameConstants.IsLevelFinished)
		{
			GameConstants.IsLevelFinished = false;
			GameConstants.IsCarBrakeApplying = true;
			CarControlScriptObj.HandBrake();
			WheelAndroidScriptObj.HandBrake();		
		
			// Reached only when IsLevelFinished came from elsewhere while the level was still
			// running. A level unlocks only when CurrentLevel is at or above the stored count,
			// e.g. level 2 with 2 unlocked raises the count to 3; replaying an earlier level
			// changes nothing.
			if(GameConstants.IsLevelRunning)
			{
				if(GameConstants.CurrentLevel >= PlayerPrefs.GetInt(GameConstants.UnlockedLevelsNumber))
				{
					PlayerPrefs.SetInt(GameConstants.UnlockedLevelsNumber, PlayerPrefs.GetInt(GameConstants.UnlockedLevelsNumber) + 1);
					Debug.Log("HudCameraScript : Unlocked Levels = "+ PlayerPrefs.GetInt(GameConstants.UnlockedLevelsNumber));
				}
			}
			
			GameConstants.GamePlayCount++;
	
			TimerScriptObj.PauseTimer();
			OtherControls.SetActive(false);	
			
			// On every third finish (counts 3, 6, 9 and so on) the rate dialog is offered, unless
			// the app is already marked as rated.
			if(GameConstants.GamePlayCount % 3 == 0)
			{
				if(PlayerPrefs.GetInt(GameConstants.IsAppRated) == 0)
				{
					AppearDialoges(RateUsDialoge,2,true);
				}	
				else
				{
					AppearDialoges(LevelDialoge,2,true);
				}
			}	
			else
			{
				AppearDialoges(LevelDialoge,2,true);
			}
				
				
		}
		
		
		
	}
	
	void PauseButtonClickEvent()
	{					
		Debug.Log("HudCameraScript: Pause Button Clicked");
		PlayButtonSound();	
		GameConstants.IsGamePaused = true;
		// The pause dialog uses a short delay and shows no ad.
		AppearDialoges(PauseDialoge,0.2f,false);
		
	}
	
	void PauseButtonReleaseEvent()
	{
	
		Debug.Log("HudCameraScript: Pause Button Released");
	}
	
	void SoundButtonClickEvent()
	{
		PlayButtonSound();	
		Debug.Log("HudCameraScript: Sound Button Clicked");
		// Any stored value other than 0 counts as on, so the toggle then writes 0 and stops the
		// music.
		if(PlayerPrefs.GetInt(GameConstants.Sound) == 0)
		{			
			PlayerPrefs.SetInt(GameConstants.Sound,1);
			BgMusicGamePlay.GetComponent<AudioSource>().audio.Play();
		}
		
		else
		{			
			PlayerPrefs.SetInt(GameConstants.Sound,0);
			BgMusicGamePlay.GetComponent<AudioSource>().audio.Stop();
		}
		
	}
	
	void SoundButtonReleaseEvent()
	{
	
		Debug.Log("HudCameraScript: Sound Button Released");
	}
	
	void RaceButtonClickEvent()
	{
		
		// Held state: touch-down sets it and touch-end clears it, on all four wheel scripts of the
		// selected car.
		WheelAndroidScriptObj1[GameConstants.SelectedCar].IsRace =true;
		WheelAndroidScriptObj2[GameConstants.SelectedCar].IsRace =true;
		WheelAndroidScriptObj3[GameConstants.SelectedCar].IsRace =true;
		WheelAndroidScriptObj4[GameConstants.SelectedCar].IsRace =true;
	}
	void RaceButtonReleaseEvent()
	{
		WheelAndroidScriptObj1[GameConstants.SelectedCar].IsRace =false;
		WheelAndroidScriptObj2[GameConstants.SelectedCar].IsRace =false;
		WheelAndroidScriptObj3[GameConstants.SelectedCar].IsRace =false;
		WheelAndroidScriptObj4[GameConstants.SelectedCar].IsRace =false;
	}
	void BrakeButtonClickEvent()
	{
		WheelAndroidScriptObj1[GameConstants.SelectedCar].IsBrake =true;
		WheelAndroidScriptObj2[GameConstants.SelectedCar].IsBrake =true;
		WheelAndroidScriptObj3[GameConstants.SelectedCar].IsBrake =true;
		WheelAndroidScriptObj4[GameConstants.SelectedCar].IsBrake =true;
	}
	void BrakeButtonReleaseEvent()
	{
		WheelAndroidScriptObj1[GameConstants.SelectedCar].IsBrake =false;
		WheelAndroidScriptObj2[GameConstants.SelectedCar].IsBrake =false;
		WheelAndroidScriptObj3[GameConstants.SelectedCar].IsBrake =false;
		WheelAndroidScriptObj4[GameConstants.SelectedCar].IsBrake =false;
	}
	
	void HandBrakeButtonClickEvent()
	{
			// The hand brake goes through the shared GameConstants flag instead of the wheel
			// scripts.
			GameConstants.IsCarBrakeApplying = true;
	}
	
	void HandBrakeButtonReleaseEvent()
	{
			GameConstants.IsCarBrakeApplying = false;
	}
		
	void HornButtonClickEvent()
	{
		Debug.Log("HudCameraScript: Horn Button Clicked");
		
		// With sound off the horn does nothing, not even setting IsHorn.
		if(PlayerPrefs.GetInt(GameConstants.Sound) == 1)
		{
			IsHorn = true;
			GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().audio.clip = HornSound;
			// While the camera source is already playing, whether the horn or another clip, a
			// press neither restarts playback nor starts a loop.
			if(!GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().audio.isPlaying)
			{
				GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().audio.Play();
				StartCoroutine(PlayHorn());
			}
	
		}	
		
	}
	
	void HornButtonReleaseEvent()
	{
		Debug.Log("HudCameraScript: Horn Button Released");
		// Clearing IsHorn is what ends PlayHorn, since its loop checks the flag after each wait.
		IsHorn = false;
		StopCoroutine(PlayHorn());
	}
	
	void LightsButtonClickEvent()
	{
		Debug.Log("HudCameraScript: Lights Button Clicked");
		PlayButtonSound();		
		IsHeadLights = !IsHeadLights;
		if(IsHeadLights)
		{
			HeadLights[GameConstants.SelectedCar].SetActive(true);		
		}
		else
		{
			HeadLights[GameConstants.SelectedCar].SetActive(false);
		}
		
	}
	
	void LightsButtonReleaseEvent()
	{
	Debug.Log("HudCameraScript: Lights Button Released");

	}
	
	/// <summary>
	/// Shows the banner, activates the dialog after delay seconds and slides it to the centre x
	/// over one second, starting after the same delay. With isAds set, iTween calls ShowAd on this
	/// object by name when the slide ends.
	/// </summary>
	void AppearDialoges(GameObject RequestedDialoge,float delay, bool isAds)
	{
		AdNetworkScript.ShowAdmobBanner();
		StartCoroutine(DialogSetActive(RequestedDialoge,delay));
		if(isAds)
		{
			iTween.MoveTo(RequestedDialoge,iTween.Hash("delay",delay, "x",CenterPos.x, "time",1.0f, "easeType","easeOutElastic", "oncomplete", "ShowAd","oncompletetarget", this.transform.gameObject));
		}	
		else
		{
			iTween.MoveTo(RequestedDialoge,iTween.Hash("delay",delay, "x",CenterPos.x, "time",1.0f, "easeType","easeOutElastic"));
		}
	}
	
	IEnumerator DialogSetActive(GameObject RequestedDialoge, float delay)
	{
		yield return new WaitForSeconds(delay);
		Debug.Log("Dialog Called now ");
		RequestedDialoge.SetActive(true);	
	}
	void ShowAd()
	{
		// Plays whose count is a multiple of 3 get the first interstitial call; all other plays
		// get the second.
		if(GameConstants.GamePlayCount % 3 == 0)
		{
			AdNetworkScript.ShowLeadboltInterstitial();
		}
		else
		{
			AdNetworkScript.ShowChartBoostInterstitial();
		}
	}
	void dragUI()
	{
		
	}
	
		/// <summary>
		/// Replays the horn clip once per clip length while IsHorn stays true. The check after each
		/// wait skips the replay if the button was released during that wait.
		/// </summary>
		IEnumerator PlayHorn()
	{ 
		while(IsHorn)
		{
			yield return new WaitForSeconds(HornSound.length);
			if(IsHorn)
			{
				GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().audio.Play();
			}
		}

	}
	
	void PlayButtonSound()
	{
		if(PlayerPrefs.GetInt(GameConstants.Sound)==1)
		{
			// Sets the clip on the object tagged MainCamera but plays the source of the object
			// named Main Camera, so both lookups have to reach the same camera.
			GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().audio.clip = ButtonSound;
			GameObject.Find("Main Camera").GetComponent<AudioSource>().audio.Play();
		}

	}
}
