using UnityEngine;

/************************************************************
 LevelSelectionScript : Level Selection Implementation :
*************************************************************/
public class LevelSelectionScript : MonoBehaviour
{

    //Different Layout type Enum
    public enum LayoutTpye{
		/// <summary>
		/// OneByOne relies on the nav buttons only. AllInOne also takes taps on level images
		/// through the raycast in Update.
		/// </summary>
		OneByOne,
		AllInOne	
	}


	public GameObject NextNavButton;			//Next Menu Navigation button
	public GameObject BackNavButton;			//Prev Menu Navigation button
	public GameObject HomeButton;				//Home Button
	public GameObject[] LevelImages;			//Level Sprites /THE MONUMENTS
	public SpriteRenderer LockedImage;			//For Few Levels we need to load locked image
	public Camera HudCamera;					//HUD Camera
	public LayoutTpye LayoutTpyeObj;			//Level Selection Layout Type /Default One By One
	public GameObject LockedDialoge;			//Locked/Disabled Dialoge for reward etc
	public GameObject BlackBg;					//Black BG
	public GameObject CloseButton;				//Close Button On The Dialoge

	private Vector3 CenterPos;					//Center Pos
	private RaycastHit hit;        
	private Ray ray;    						

	void Awake()
    {
    }

	//Happens Once When On  Scene Load
	void Start()
    {
		
	     	//Calling for music
		 	PlayMusic ();

		   	//Next Button
        	NextNavButton.GetComponent<ButtonScript>().onTouchDown += NextNavButtonClickEvent;
			//Back Button
        	BackNavButton.GetComponent<ButtonScript>().onTouchDown += BackNavButtonClickEvent;
			//Home Button
        	HomeButton.GetComponent<ButtonScript>().onTouchDown += HomeButtonClickEvent;

			//Releasing
        	NextNavButton.GetComponent<ButtonScript>().onTouchEnd += NextNavButtonReleaseEvent;
        	BackNavButton.GetComponent<ButtonScript>().onTouchEnd += BackNavButtonReleaseEvent;
			HomeButton.GetComponent<ButtonScript>().onTouchEnd += HomeButtonReleaseEvent;

			//Close Button Over Locked Dialoge
			CloseButton.GetComponent<ButtonScript>().onTouchDown += CloseButtonClickEvent;
			CloseButton.GetComponent<ButtonScript>().onTouchEnd += CloseButtonReleaseEvent;

    	   	//For all the level preview
        	for (var i = 0; i < LevelImages.Length; i++)
        	{
            	LevelImages[i].GetComponent<ButtonScript>().onTouchDown += LevelButtonClickEvent;
            	LevelImages[i].GetComponent<ButtonScript>().onTouchEnd += LevelButtonReleaseEvent;

				//For Level Lock
				if (i > PlayerPrefs.GetInt(GameConstants.UnlockedLevelsNumber))
                {
                   	// Locked levels show the shared locked sprite and ignore touches until
                   	// NavigateMenu reopens them.
                   	LevelImages[i].GetComponent<SpriteRenderer>().sprite = LockedImage.sprite;
					LevelImages[i].GetComponent<ButtonScript>().isEnabled = false;
                }
			
				//Punching
				iTween.PunchRotation(LevelImages[i], new Vector3(0,0,20),2.3f) ;

        	}

		//Home Button Punching
		iTween.PunchRotation(HomeButton, new Vector3(0,0,20),2.3f) ;
		
		//Initial Position of Central Monument
		CenterPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2,Screen.height/2,Camera.main.nearClipPlane));
    }

	//Happens everytime OnEnable / Menu Visible to view
	void OnEnable() {

		//Showing Ads/Initial
		AdNetworkScript.ShowAdmobInterstitial ();

		//Assign Default Value
		GameConstants.CurrentLevel = 0;

		//Defining BlackBg Position
		BlackBg.transform.position = new Vector3 (GameConstants.ScreenCenterPos.x, GameConstants.ScreenCenterPos.y, 0);
	}

    //Called Everyframe
    void Update()
    {
		//Basic Back Button Press Event
		if (Input.GetKeyDown (KeyCode.Escape)) {
			//Play Button Sound
            PlayButtonSound();

			//Load Main Menu
			Application.LoadLevel("MainMenuScene");
		}

		//If we are using AlllInOne Layout
		if (LayoutTpyeObj == LayoutTpye.AllInOne) {
            //If we are running on editor
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                //If User Touches
                if (Input.GetMouseButtonDown(0))
                {

                    //Raycasting
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                    // Editor taps use the mouse and the main camera, while devices use the first
                    // touch and HudCamera. A level image's tag holds its index, and any tag other
                    // than Untagged must parse as an int or int.Parse throws.
                    if (Physics.Raycast(ray, out hit))
                    {
                        //Filter RemaningLevels and Aways Display any unlocked Levels
                        if (hit.transform.gameObject.tag != "Untagged")
                        {

                            //Check if We're on Last unlocked levels
                            if (int.Parse(hit.transform.gameObject.tag) <= PlayerPrefs.GetInt(GameConstants.UnlockedLevelsNumber))
                            {
                                //Assign Shared level Number
                                GameConstants.CurrentLevel = int.Parse(hit.transform.gameObject.tag);                              
                                
                                Debug.Log ( GameConstants.CurrentLevel + string.Empty );
                            }
                            else
                            {

                                //Play Button Sound
                                PlayButtonSound();

                                //Activate Black Bg 
                                BlackBg.SetActive(true);

                                //Activate Locked Dialoge
                                LockedDialoge.SetActive(true);

                                //Animate
                                iTween.MoveTo(LockedDialoge, iTween.Hash("x", CenterPos.x, "y", CenterPos.y, "time", 1f, "easeType", "easeOutElastic"));


                                //Disable Both Buttons Here
                                DisableButtons();
                            }
                        }

                    }

                }
            }
            //If We are running on touchable devices mobile/or touches panel
            else 
			if (Input.touchCount > 0) {
	                      
				// Only the first touch is read, and only in its Began phase, so a held finger does
				// not select again each frame.
				ray = HudCamera.ScreenPointToRay (Input.GetTouch (0).position);

				//Filter RemaningLevels and Aways Display any unlocked Levels
				if (Input.GetTouch (0).phase == TouchPhase.Began && Physics.Raycast (ray, out hit) && hit.transform.gameObject.tag != "Untagged") {

					//Check if We're on Last unlocked levels

					Debug.Log("tag : "+ int.Parse(hit.transform.gameObject.tag) + "Unlocked Level Num :" + PlayerPrefs.GetInt(GameConstants.UnlockedLevelsNumber) );

					// Same rule as at start-up: an index up to the stored unlocked number becomes
					// CurrentLevel. A higher one opens the locked dialog and disables the other
					// buttons until it is closed.
					if (int.Parse(hit.transform.gameObject.tag) <= PlayerPrefs.GetInt(GameConstants.UnlockedLevelsNumber)) {

						//Assign Shared level Number
						GameConstants.CurrentLevel = int.Parse(hit.transform.gameObject.tag);
					} else {

						//Play Button Sound
						PlayButtonSound();

						//Activate Black Bg 
						BlackBg.SetActive (true);

						//Activate Locked Dialoge
						LockedDialoge.SetActive (true);

						//Animate
						iTween.MoveTo (LockedDialoge, iTween.Hash ("x", CenterPos.x, "y", CenterPos.y, "time", 1f, "easeType", "easeOutElastic"));


						//Disable Both Buttons Here
						DisableButtons();
					}

				}

			}

		} 
    }


	//Calling this function means we're replacing sprites over the nex button
    void NavigateMenu(int LevelNum, bool Next )
    {
		//Enabling Level///
        if (LevelNum > PlayerPrefs.GetInt(GameConstants.UnlockedLevelsNumber))
        {
			// LevelNum comes from the nav handlers clamped to 0..9, so LevelImages needs at least
			// 10 entries. Lock state is re-read from PlayerPrefs on every move.
			LevelImages[LevelNum].GetComponent<SpriteRenderer>().sprite = LockedImage.sprite;
			LevelImages[LevelNum].GetComponent<ButtonScript>().isEnabled = false;
        } else {
			LevelImages[LevelNum].GetComponent<ButtonScript>().isEnabled = true;
		}

        //Animation
        iTween.MoveTo(LevelImages[LevelNum], iTween.Hash("y", 1f, "time", .5f, "easeType", "easeOutBounce"));

        //When Clicked and We are on middle or any level
        if (Next)
        {

            // Going forward drops the previous image to y -10, and going back lifts the next one
            // to y 10. Level 0 has no previous and level 9 has no next.
            if (LevelNum != 0)
            {
                iTween.MoveTo(LevelImages[LevelNum - 1], iTween.Hash("y", -10f, "time", 1f, "easeType", "easeOutBounce"));
            }
        }
        else
        {

            if (LevelNum != 9)
            {
                iTween.MoveTo(LevelImages[LevelNum + 1], iTween.Hash("y", 10f, "time", 1f, "easeType", "easeOutBounce"));
            }
        }
    }




	//Next Nav Button Click Event
    void NextNavButtonClickEvent()
    {
        Debug.Log("LevelSelectionScript : Next Button Clicked");
		//Play Button Sound
		PlayButtonSound();

		//Update Current Level by Adding 1
		GameConstants.CurrentLevel ++;

		//Limit To 9
		if(GameConstants.CurrentLevel > 9){
			// 9 is the last level index; further presses keep showing it.
			GameConstants.CurrentLevel = 9;
		}

        NavigateMenu(GameConstants.CurrentLevel, true);
    }

	//Back Nav Button Click Event
    void BackNavButtonClickEvent()
    {
        Debug.Log("LevelSelectionScript : Back Button Clicked");
		//Play Button Sound
		PlayButtonSound();

		//Update Current Level by Removing 1
		GameConstants.CurrentLevel --;
		
		//Limit To 0
		if(GameConstants.CurrentLevel < 0){
			GameConstants.CurrentLevel = 0;
		}
        NavigateMenu(GameConstants.CurrentLevel, false);
    }

	//Level Button Clicked
    void LevelButtonClickEvent()
    {
        Debug.Log("LevelSelectionScript : Level Button Clicked");
		//Play Button Sound
		PlayButtonSound();
    }



	//Next Nav Button Release Event
    void NextNavButtonReleaseEvent()
    {
        Debug.Log("LevelSelectionScript : Next Button Released");
    }

	//Back Nav Button Release
    void BackNavButtonReleaseEvent()
    {
        Debug.Log("LevelSelectionScript : Back Button Released");
    }

    //Level Button has been released : Here Method with LevelDesignScript initialized
    void LevelButtonReleaseEvent()
    {
		// CurrentLevel must already be set by the tap raycast, which runs on touch began, before
		// this touch-end handler loads the next scene.
		LevelDesignScript.InitializeArray();
        Application.LoadLevel("CarSelectionScene");
    }


	//Home Button Clicked
	void HomeButtonClickEvent() {
		//Play Button Sound
		PlayButtonSound();
	}

	//Home Button Release
	void HomeButtonReleaseEvent(){
		Application.LoadLevel ("MainMenuScene");
	}

	///Button Over Locked Dialoge/////////
	//Close Button Clicked
	void CloseButtonClickEvent(){
		PlayButtonSound ();
	}

	//Close Button Released
	void CloseButtonReleaseEvent(){

		BlackBg.SetActive (false);

		// The dialog slides off to a fixed x. EnableButtons runs only when the tween ends, so
		// buttons stay disabled during the 1 s slide.
		iTween.MoveTo (LockedDialoge, iTween.Hash ("x", 9.445926f, "time", 1f, "easeType", "easeOutElastic","oncomplete","EnableButtons","oncompletetarget",this.transform.gameObject));
	}
	//End Locked Dialoge///////////////////


	//Func to disable Both Buttons
	void DisableButtons() {

		// Level images and Home are blocked while the locked dialog is up; the nav buttons are
		// left as they are.
		for (var i = 0; i < LevelImages.Length; i++) {
			LevelImages[i].GetComponent<ButtonScript>().isEnabled = false;
		}

		//DisabeLocked Dialoge over 
		HomeButton.GetComponent<ButtonScript>().isEnabled = false;
	}

	//Func to enable both buttos
	void EnableButtons() {

		for (var i = 0; i < LevelImages.Length; i++) {
			LevelImages[i].GetComponent<ButtonScript>().isEnabled = i <= PlayerPrefs.GetInt(GameConstants.UnlockedLevelsNumber);
		}
      
		HomeButton.GetComponent<ButtonScript>().isEnabled = true;

		LockedDialoge.SetActive (false);
	}

	//Func to play Button Click Sound
	void PlayButtonSound() {

		// The click sound plays only when the sound setting is 1.
		if (PlayerPrefs.GetInt(GameConstants.Sound) == 1) {
            
			// Play Sound of Car
			GameObject.Find ("AudioS").GetComponent<AudioSource> ().audio.Play ();
        }
	}

	//Func to Play Music
	void PlayMusic() {

        // Music is started or stopped on every scene entry so it matches the current setting. An
        // unset key counts as off.
        if (PlayerPrefs.GetInt(GameConstants.Music) == 1)
        {

            GameObject.Find("HudCamera").GetComponent<AudioSource>().audio.Play();
        

		} else {

            GameObject.Find("HudCamera").GetComponent<AudioSource>().audio.Stop();
        
		}
	}//EndFunc
}
