/*
 * Runs a quit confirmation dialog. Each time the dialog is enabled, it shows an interstitial ad
 * and centers the black backdrop on screen. Pressing Yes quits the application. Releasing No
 * slides the dialog away with iTween: the backdrop hides when the move starts and the dialog
 * deactivates when it completes.
 */
using UnityEngine;

public class ExitDialogeScript : MonoBehaviour 
{
	public GameObject YesButton;
	public GameObject NoButton;
	public GameObject BlackBg;
	
	void Start () 
	{
		YesButton.GetComponent<ButtonScript>().onTouchDown += YesButtonClickEvent;
		NoButton.GetComponent<ButtonScript>().onTouchDown += NoButtonClickEvent;
		
		YesButton.GetComponent<ButtonScript>().onTouchEnd += YesButtonReleaseEvent;
		NoButton.GetComponent<ButtonScript>().onTouchEnd += NoButtonReleaseEvent;
	}
	
	void Update () 
	{
	}
	
	void OnEnable() 
	{
		// OnEnable runs every time the dialog is shown, so the ad and backdrop come back on each
		// opening.
		AdNetworkScript.ShowChartBoostInterstitial ();

		BlackBg.transform.position = new Vector3(GameConstants.ScreenCenterPos.x,GameConstants.ScreenCenterPos.y, 0);
		BlackBg.SetActive (true);
	}

	void YesButtonClickEvent()
	{
		Debug.Log ("ExitDialogeScript : Yes Button Clicked");
		PlayButtonSound ();
		Application.Quit ();
	}
	
	void NoButtonClickEvent()
	{
		Debug.Log ("ExitDialogeScript : No Button Clicked");
		PlayButtonSound ();
	}
	
	void YesButtonReleaseEvent()
	{
		Debug.Log ("ExitDialogeScript : Yes Button Released");
	}
	
	void NoButtonReleaseEvent()
	{
		Debug.Log ("ExitDialogeScript : No Button Released");
		// iTween calls hideDarkBg on this object when the move starts. It then calls hideMe
		// through oncompletetarget after the one-second elastic move ends.
		iTween.MoveTo(this.gameObject,iTween.Hash("onstart","hideDarkBg","x",9.445926f, "time",1.0f,"easeType","easeOutElastic","oncomplete","hideMe","oncompletetarget",this.gameObject));
	}

	void hideDarkBg()
	{
		BlackBg.SetActive (false);
	}
	
	void hideMe()
	{
		transform.gameObject.SetActive (false);
		BlackBg.SetActive (false);
	}
	
	void PlayButtonSound()
	{
		if (PlayerPrefs.GetInt (GameConstants.Sound) == 1) 
		{
			GameObject.Find ("AudioS").GetComponent<AudioSource> ().audio.Play ();
		}
	}
}
