/*
 * Game-over panel: on start it marks the level as no longer running, sets the heading text and
 * hooks its restart, home and close buttons to ButtonScript touch events. Touch-down and touch-end
 * of each button lead to the same kind of action: restore Time.timeScale to 1, then reload the
 * current scene, load the main menu or hide the panel.
 */
using UnityEngine;

public class GameOverScript : MonoBehaviour 
{
	public GameObject OtherControls;
	
	public GameObject RestartButton; 
	public GameObject HomeButton;
	public GameObject CloseButton;
	
	public GUIText HighScoreText;
	
	float w = 800.0f;
	float h = 480.0f;

	// Use this for initialization
	void Start () 
	{
		// Cleared first so that HudCameraScript's timeout check and unlock step treat the level as
		// ended.
		GameConstants.IsLevelRunning = false;
		if(PlayerPrefs.GetInt(GameConstants.CurrentTotalScore) < PlayerPrefs.GetInt(GameConstants.HighScore))
		{
			HighScoreText.text ="Game Over !";
		}
		else if(PlayerPrefs.GetInt(GameConstants.CurrentTotalScore) >= PlayerPrefs.GetInt(GameConstants.HighScore))
		{
			HighScoreText.text ="Game Over !";
		}
		RestartButton.GetComponent<ButtonScript>().onTouchEnd += RestartButtonClickEvent;
		HomeButton.GetComponent<ButtonScript>().onTouchEnd += HomeButtonClickEvent;
		CloseButton.GetComponent<ButtonScript>().onTouchEnd += CloseButtonClickEvent;	
		
		RestartButton.GetComponent<ButtonScript>().onTouchDown += RestartButtonClickReleaseEvent;
		HomeButton.GetComponent<ButtonScript>().onTouchDown += HomeButtonClickReleaseEvent;
		CloseButton.GetComponent<ButtonScript>().onTouchDown += CloseButtonClickReleaseEvent;	
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
	
	void RestartButtonClickEvent()
	{
		Debug.Log("GameOverScript : Restart Button Clicked");
		// Reset before loading because Time.timeScale is global and keeps its value across a scene
		// load.
		Time.timeScale =1;
		OtherControls.SetActive(true);
		Application.LoadLevel(Application.loadedLevel);
	}
	
	void HomeButtonClickEvent()
	{
		Debug.Log("GameOverScript : Home Button Clicked");
		Time.timeScale =1;
		Application.LoadLevel("MainMenuScene");
	}
	
	void CloseButtonClickEvent()
	{
		Debug.Log("GameOverScript : Close Button Clicked");
		Time.timeScale =1;
		// Close only deactivates this panel's GameObject; the scene stays loaded.
		this.transform.gameObject.SetActive(false);	
	}
	void RestartButtonClickReleaseEvent()
	{
		Debug.Log("GameOverScript : Restart Button Released");
		Time.timeScale =1;
		// Touch-down on Restart also marks the level as running again before the reload, which the
		// touch-end handler does not do.
		GameConstants.IsLevelRunning = true;
		Application.LoadLevel(Application.loadedLevel);
	}
	
	void HomeButtonClickReleaseEvent()
	{
		Debug.Log("GameOverScript : Home Button Released");
		Time.timeScale =1;
		Application.LoadLevel("MainMenuScene");
	}
	
	void CloseButtonClickReleaseEvent()
	{
		Debug.Log("GameOverScript : Close Button Released");
		Time.timeScale =1;
		this.transform.gameObject.SetActive(false);	
	}
	
	
	
	void MultiResFunc()
	{
		float screenX = this.transform.localScale.x ;
		float screenY =	 this.transform.localScale.y;
			
		float deviceXScale = screenX /w;
		float deviceYScale = screenY /h;
		
		float newX = deviceXScale/screenX;
		float newY = deviceYScale /screenY;
		
		this.transform.localScale.Set( newX, newY,this.transform.localScale.z );		
		}
	
}
