/*
 * Mission briefing panel: each time it is enabled, it shows the current level's text, hides the
 * driving controls and shows a dark backdrop. Closing slides it to x 179; when the slide ends, it
 * restores the controls, unpauses the game, starts the level timer and deactivates itself.
 */
using UnityEngine;

public class InstructionDialogeScript : MonoBehaviour {
public GameObject CloseButton;	
public GameObject OtherControls;
public TimerScript TimerScriptObj;
public TextMesh InstructionText;		

public AudioClip ButtonSound;
public GameObject BlackBg;
	
	// Use this for initialization
	void Start () {
		CloseButton.GetComponent<ButtonScript>().onTouchDown += CloseButtonClickEvent;
		CloseButton.GetComponent<ButtonScript>().onTouchEnd += CloseButtonReleaseEvent;	

	}
	void OnEnable()
	{
			// The text comes from LevelDesignScript, so InitializeArray must have run first;
			// otherwise the text is null.
			InstructionText.text = LevelDesignScript.GetLevelTextArray(GameConstants.CurrentLevel);
			OtherControls.SetActive(false);
			BlackBg.SetActive(true);
	}
	
	void CloseButtonClickEvent()
	{
		Debug.Log("InstructionDialogeScript : Close Button Clicked");
		PlayButtonSound();
		BlackBg.SetActive(false);
		iTween.MoveTo(this.transform.gameObject,iTween.Hash("x",179f,"time",0.5f, "easeType","easeInExpo","oncomplete","ShowOtherControls", "oncompletetarget", this.gameObject)); 
		
	}
	void CloseButtonReleaseEvent()
	{
		Debug.Log("InstructionDialogeScript : Close Button Released");	
	}
	
	/// <summary>
	/// Called from the iTween oncomplete, so the timer starts only after the slide finishes.
	/// </summary>
	void ShowOtherControls()
	{
			OtherControls.SetActive(true);
			GameConstants.IsGamePaused = false;
			TimerScriptObj.StartTimer();
			this.gameObject.SetActive(false);
	}
		
	
		void PlayButtonSound()
	{
		if(PlayerPrefs.GetInt(GameConstants.Sound)==1)
		{
			GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().audio.clip = ButtonSound;
			GameObject.Find("Main Camera").GetComponent<AudioSource>().audio.Play();
		}

	}
}
