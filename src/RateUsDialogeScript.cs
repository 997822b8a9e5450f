/*
 * Runs a rate-us dialog. Touching down on either button plays a click sound when the sound
 * preference is 1, and releasing either one closes the dialog. Closing slides the dialog back to
 * its starting x and brings the level dialog to the screen center. Start must run before any
 * release, because it records the starting position and the HudCamera center point that both
 * slides use. Enabling the dialog marks the level as not running and shows the dark backdrop.
 */
using UnityEngine;

public class RateUsDialogeScript : MonoBehaviour
{
	public GameObject PauseDialog;
	public GameObject RateNowButton;
	public GameObject RateLaterButton;
    public GameObject LevelDialoge;
    public GameObject OtherControls;
    public AudioClip ButtonSound;
	Vector3 InitialPos;
	Vector3 CenterPos;
    public GameObject BlackBg;
	
	void Start ()
	{
		RateNowButton.GetComponent<ButtonScript>().onTouchDown += RateNowButtonClickEvent;
		RateLaterButton.GetComponent<ButtonScript>().onTouchDown += RateLaterButtonClickEvent;

		RateNowButton.GetComponent<ButtonScript>().onTouchEnd += RateNowButtonReleaseEvent;
		RateLaterButton.GetComponent<ButtonScript>().onTouchEnd += RateLaterButtonReleaseEvent;
		InitialPos = transform.position;
        // Converts the screen center at the near clip plane into world space; only its x is used,
        // as the target for the level dialog.
        CenterPos = GameObject.Find("HudCamera").GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, GameObject.Find("HudCamera").GetComponent<Camera>().nearClipPlane));
	}

    void OnEnable()
	{
		GameConstants.IsLevelRunning=false;
        BlackBg.SetActive(true);
	}
	
	void RateNowButtonClickEvent()
	{
         PlayButtonSound();
	}
	
	void RateLaterButtonClickEvent()
	{
        PlayButtonSound();
	}
	
	void RateNowButtonReleaseEvent()
	{
		Debug.Log("RateUsDialogeScript : Rate Now Button Released");
        LevelDialoge.SetActive(true);	
        BlackBg.SetActive(true);
		// Stores 1 under the rated key before the store link is opened.
		PlayerPrefs.SetInt(GameConstants.IsAppRated,1);
		DisappearDialoge();
		Application.OpenURL(GameConstants.RateUsLink);	
	}
	
	void RateLaterButtonReleaseEvent()
	{
		Debug.Log("RateUsDialogeScript : Rate Later Button Released");
		DisappearDialoge();
	}
	
	void DisappearDialoge()
	{
        BlackBg.SetActive(false);
        ShowLevelDialoge();
		// The dialog is deactivated from the tween's completion callback, so it stays visible
		// while it slides out over one second.
		iTween.MoveTo(gameObject,iTween.Hash("x", InitialPos.x, "time", 1f, "easeType", "easeOutElastic","oncomplete","DialogeSetActiveFalse","oncompletetarget",gameObject));
	}
	
	void DialogeSetActiveFalse()
	{
		gameObject.SetActive(false);
	}

    void ShowLevelDialoge()
    {
        LevelDialoge.SetActive(true);
        // Only x is tweened, so the level dialog keeps its own y and z.
        iTween.MoveTo(LevelDialoge, iTween.Hash("x", CenterPos.x, "time", 1f, "easeType", "easeOutElastic"));
    }

    void PlayButtonSound()
    {
        if (PlayerPrefs.GetInt(GameConstants.Sound) == 1)
        {
            GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().audio.clip = ButtonSound;
            GameObject.Find("Main Camera").GetComponent<AudioSource>().audio.Play();
        }
    }
}
