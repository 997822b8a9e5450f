using UnityEngine;
using System.Collections;

/************************************************************
LevelDialogeScript : Level Dialoge Implementation
 **********************************************************/
public class LevelDialogeScript : MonoBehaviour {

	public GameObject OtherControls;					//To hide other controls
	public GameObject RestartLevelButton; 				//Restart Button
    public GameObject HomeButton; 						//Home Button
    public GameObject NextLevelButton;					//Next Level Button
	public TextMesh LevelText;  						//Display Message
    public GameObject ScoreBar;							//To Display Score
    public GameObject[] Stars;							//Stars Array
    public AudioClip ButtonSound;
	public TimerScript TimerScriptObj;
	public GameObject BlackBg;


    private int score,starCount;						//For score and Star Count
    private int StarIndex;

	//Happens once on scene load
	void Start () {
		//Restart Button
		RestartLevelButton.GetComponent<ButtonScript> ().onTouchDown += RestartButtonReleaseEvent;
        HomeButton.GetComponent<ButtonScript>().onTouchDown += HomeButtonReleaseEvent;
        NextLevelButton.GetComponent<ButtonScript>().onTouchDown += NextLevelButtonReleaseEvent;
		// The dialog acts on touch end; the touch-down handlers below only log.
		RestartLevelButton.GetComponent<ButtonScript> ().onTouchEnd += RestartButtonClickEvent;
        HomeButton.GetComponent<ButtonScript>().onTouchEnd += HomeButtonClickEvent;
        NextLevelButton.GetComponent<ButtonScript>().onTouchEnd += NextLevelButtonClickedEvent;
	}

	//Every time Level Dialoge Script Gets visible onto view
	void OnEnable(){

		//Make BG Visible
		BlackBg.SetActive(true);

		//Assign Default Values
		StarIndex = 0;
        // Reset before Calculations, which sets starCount from the time left. StarIndex restarts
        // so stars fill from the first slot.
        starCount = 0;

		//Calculating Score/stars and Display Accordingly
		Calculations ();

		//Stop Sliding
		GameConstants.IsLevelRunning = false;

		//Deactivate Stars (Just Whatsoever)
		for (var i = 0; i < Stars.Length; i++)
        {
            Stars[i].SetActive(false);
        }

		//Debug Current Level Number
		Debug.Log ("GameConstants.CurrentLevel = " + GameConstants.CurrentLevel);

		//If we're not on last level only then we need next level button
		NextLevelButton.SetActive (true);
		// Index 9 is the last level, the same cap the level picker clamps to, so there is no next
		// level to offer.
		if (GameConstants.CurrentLevel == 9) {

			NextLevelButton.SetActive (false);
		}

		//Start Animating Stars
		StartCoroutine (StarsAnimation ());
	}

	//Called in every frame
	void Update () {

	}


	//Func to animate stars
	IEnumerator StarsAnimation() {

        //wait for 2 Sec
        yield return new WaitForSeconds(2.0f); 

		// After a 2 s pause one star appears every 0.3 s, starCount times. Stars needs at least 5
		// entries because starCount can reach 5, and a failed run gives 0 stars.
		while(starCount > 0)
        {

			//wait for 0.3 sec
            yield return new WaitForSeconds(0.3f); 

			Debug.Log("STARS FUNCTION CAME IN OUT");

			//Substract Star count
			starCount--;

			//On Index activate star
			Stars[StarIndex].SetActive(true);
			Stars[StarIndex].animation.Play("StarAnim");

			//Increment Index
			StarIndex++;
        }

		//Assign Default Values
		starCount = 1;
        StarIndex = 0;
	}

	//Function to display Score Bar Animation
	IEnumerator ScoreBarAnimation(float timeInSeconds)
    {

		while(score > -1)
        {

			//Wait WAITING
			yield return new WaitForSeconds(timeInSeconds);
			score--;

			//Animate Score Bar
			ScoreBar.transform.localScale += new Vector3 (0.01f, 0, 0);
		}

		//After Completion Call Stars Animation
		StartCoroutine (StarsAnimation ());
    }

	//Func to calculate and display dependent things
	void Calculations()
    {
	    
		//Assign Default Values
		score = 80;

		//Calculatings
		var twoStarTime = LevelDesignScript.GetLevelArraySingleElement(GameConstants.CurrentLevel, 0) * 20 / 100;
		// Thresholds are 20/35/45/55 percent of the level's first design value. With 100 they are
		// 20, 35, 45 and 55, so 40 left gives 3 stars and 55 or more gives 5.
		var threeStarTime = LevelDesignScript.GetLevelArraySingleElement(GameConstants.CurrentLevel, 0) * 35 / 100;
		var fourStarTime = LevelDesignScript.GetLevelArraySingleElement(GameConstants.CurrentLevel, 0) * 45 / 100;
		var fiveStarTime = LevelDesignScript.GetLevelArraySingleElement(GameConstants.CurrentLevel, 0) * 55 / 100;

		//Assign Star Count
		if (TimerScriptObj.GetRemainingTime() < twoStarTime){
			starCount = 1;
		}else if (TimerScriptObj.GetRemainingTime() < threeStarTime){
			starCount = 2;
		}else if (TimerScriptObj.GetRemainingTime() < fourStarTime){
			starCount = 3;
		}else if (TimerScriptObj.GetRemainingTime() < fiveStarTime){
			starCount = 4;
		}else{
            starCount = 5;
		}


		//Display According to Circumstances
		if (GameConstants.IsGameOver) {
			// Cleared here so the flag does not carry into the next run. starCount is zeroed after
			// the ranking so a failed run shows no stars.
			GameConstants.IsGameOver = false;
			LevelText.text = "Mission Failed! Time Over!";
			starCount = 0;
		} else {
			LevelText.text = "Mission Completed Successfully!";
		}
    }


	private void RestartButtonClickEvent()
    {
        Debug.Log("PauseDialogeScript : Resume Button Clicked");

		//Play Button Sound
		PlayButtonSound();

		// GameConstants values are static and outlive the scene load, so the run state is reset
		// before reloading.
		GameConstants.IsCarBrakeApplying = false;
       
		GameConstants.CurrentCheckPoint = 0;
        GameConstants.IsLevelFinished = false;
		GameConstants.IsLevelRunning = true;
		GameConstants.IsGameOver = false;
      
		//Deactavte Both Me and BG
        this.transform.gameObject.SetActive(false);
		// The background is a separate object and is not hidden along with this dialog.
		BlackBg.SetActive (false);

		//Reload Level
		Application.LoadLevel(Application.loadedLevel);
    }

    private void RestartButtonReleaseEvent()
    {
        Debug.Log("PauseDialogeScript : Resume Button Clicked");
    }

	private void HomeButtonClickEvent()
    {
        Debug.Log("PauseDialogeScript : Home Button Clicked");
		//Play Button Sound
		PlayButtonSound();

		GameConstants.IsCarBrakeApplying = false;
       
        GameConstants.IsLevelFinished = false;
		GameConstants.IsLevelRunning = true;
		GameConstants.IsGameOver = false;

		//Load Home Menu
		Application.LoadLevel("MainMenuScene");
    }

    private void HomeButtonReleaseEvent()
    {
        Debug.Log("PauseDialogeScript : Home Button Released");
    }

	//Next Level Button Clicked/Release//////
    private void NextLevelButtonClickedEvent()
    {
        Debug.Log("PauseDialogeScript : Next Level Button Clicked");
		//Play Button Sound
		PlayButtonSound();

		GameConstants.IsCarBrakeApplying = false;

        GameConstants.IsLevelFinished = false;
		GameConstants.IsLevelRunning = true;
		GameConstants.IsGameOver = false;

		//Load Level Selection
		Application.LoadLevel("LevelSelectionScene");
    }

    private void NextLevelButtonReleaseEvent()
    {
        Debug.Log("PauseDialogeScript : Next Level Button Released");
    }


	//Func to play Button Click Sound
	void PlayButtonSound() {

		// PlayerPrefs.GetInt gives 0 for a missing key, so clicks stay silent until the sound
		// setting is stored as 1.
		if (PlayerPrefs.GetInt(GameConstants.Sound) == 1) {
            
			// Reference AudioClip to Play
			GameObject.FindWithTag ("MainCamera").GetComponent<AudioSource> ().audio.clip = ButtonSound ;
            
			// Play Sound of Car
			GameObject.Find ("Main Camera").GetComponent<AudioSource> ().audio.Play ();
        }
	}//End
}
