using UnityEngine;

/************************************************************
		PauseDialogeScript : For Pause Dialoge
************************************************************/
public class PauseDialogeScript : MonoBehaviour
{
	public GameObject OtherControls;					//To hide other controls
    public GameObject RestartButton; 					//Restart Button
    public GameObject HomeButton; 						//Home Button
    public GameObject ResumeButton;						//Resume Button

	public TimerScript TimerScriptObj;
	public AudioClip ButtonSound;
	public GameObject BlackBg;

	Vector3 InitialPos;


    void Start()
    {
		InitialPos = this.transform.position;
        //Resume Button
        RestartButton.GetComponent<ButtonScript>().onTouchEnd += RestartButtonClickEvent;
        HomeButton.GetComponent<ButtonScript>().onTouchEnd += HomeButtonClickEvent;
        ResumeButton.GetComponent<ButtonScript>().onTouchEnd += ResumeButtonClickEvent;
        RestartButton.GetComponent<ButtonScript>().onTouchDown += RestartButtonReleaseEvent;
        HomeButton.GetComponent<ButtonScript>().onTouchDown += HomeButtonReleaseEvent;
        ResumeButton.GetComponent<ButtonScript>().onTouchDown += ResumeButtonReleaseEvent;
		
    }

	//On Enable
	void OnEnable(){
		// The timer stops and the driving controls are hidden while the dialog is up.
		TimerScriptObj.PauseTimer ();


		OtherControls.SetActive (false);

		BlackBg.SetActive (true);
	
	}

	void OnDisable(){
		
		// OnDisable also runs when the scene unloads, so both references are checked before use.
		// The timer only resumes if its object is still active.
		if (TimerScriptObj && TimerScriptObj.gameObject.activeInHierarchy) {
			TimerScriptObj.ResumeTimer ();
		}
		if (BlackBg) {
			BlackBg.SetActive (false);
		}
	}

	//Called Every Frame
	void Update(){
		// If the controls are shown again while the dialog is still enabled, the timer resumes to
		// match.
		if (OtherControls.activeSelf) {
			TimerScriptObj.ResumeTimer ();
		}
	}

    private void RestartButtonClickEvent()
    {
        Debug.Log("PauseDialogeScript : Restart Button Clicked");

		//Play Button Sound
		PlayButtonSound();

		//isGamePaused Should Be False 
		GameConstants.IsGamePaused = false;


		//Reload Level
		Application.LoadLevel(Application.loadedLevel);
    }

    private void HomeButtonClickEvent()
    {
        Debug.Log("PauseDialogeScript : Home Button Clicked");
		//Play Button Sound
		PlayButtonSound();

		//Show Admob Ads/Banner
		AdNetworkScript.ShowAdmobBanner ();

		//isGamePaused Should Be False 
		GameConstants.IsGamePaused = false;

		//HomeScreen
		Application.LoadLevel("MainMenuScene");
    }

    private void ResumeButtonClickEvent()
    {
        Debug.Log("PauseDialogeScript : Resume Button Clicked");
		//Play Button Sound
		PlayButtonSound();

		//isGamePaused Should Be False 
		GameConstants.IsGamePaused = false;

		//Hide Admob Ads/Banner
		AdNetworkScript.HideAdmobBanner ();


		//Slide It Out And Deactivate It
        DisappearDialoge();
    }

    private void RestartButtonReleaseEvent()
    {
        Debug.Log("PauseDialogeScript : Restart Button Released");
    }

    private void HomeButtonReleaseEvent()
    {
        Debug.Log("PauseDialogeScript : Home Button Released");
    }

    private void ResumeButtonReleaseEvent()
    {
        Debug.Log("PauseDialogeScript : Resume Button Released");
    }


	//Func to Hide Me
	void DisappearDialoge(){
		// Slides back to the x recorded in Start. Only on completion are the controls restored and
		// the dialog disabled, which in turn resumes the timer through OnDisable.
		iTween.MoveTo(this.transform.gameObject, iTween.Hash("x", InitialPos.x, "time", .5f, "easeType", "easeOutExpo","oncomplete","DialogeSetActiveFalse","oncompletetarget",this.transform.gameObject));
	}

	void DialogeSetActiveFalse(){
		OtherControls.SetActive (true);
		this.transform.gameObject.SetActive(false);
	}

	//Func to play Button Click Sound
	void PlayButtonSound() {

		// The click sound plays only when the sound setting is 1.
		if (PlayerPrefs.GetInt(GameConstants.Sound) == 1) {
            
			// Reference AudioClip to Play
			GameObject.FindWithTag ("MainCamera").GetComponent<AudioSource> ().audio.clip = ButtonSound ;

			// Play Sound of Car
			GameObject.Find ("Main Camera").GetComponent<AudioSource> ().audio.Play ();
        }
	}//End
}
