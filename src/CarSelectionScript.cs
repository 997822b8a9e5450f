/*
 * Drives the car selection screen. Start hooks the four buttons' events, shakes them with a punch
 * rotation and starts or stops music from PlayerPrefs. It then sizes and shows the stat bars
 * (speed, gears, steer) for the selected car. Next and previous change GameConstants.SelectedCar
 * with wraparound. ChangeCar swaps the visible car model, and Features re-sizes, swaps and punches
 * the stat bars. Play loads the car scene on press, while Home loads the level selection scene
 * only on release.
 */
using UnityEngine;

public class CarSelectionScript : MonoBehaviour 
{
	public GameObject PlayButton;
	public GameObject NextCarButton;
	public GameObject PreviousCarButton;
	public GameObject HomeButton;
	public int TotalCars = 3;
	public float[] speedvalues;
	public float[] gearsvalues;
	public float[] steervalues;
	public GameObject[] speed;
	public GameObject[] gears;
	public GameObject[] steer;
	public GameObject[] Cars;
	public GameObject Loading;
	public float speedXvalues;
	public float gearsXvalues;
	public float steerXvalues;
	private Vector3 punchAmount;
	
	
	// Use this for initialization
	void Start () 
	{
		PlayMusic ();

		PlayButton.GetComponent<ButtonScript> ().onTouchDown += PlayButtonClickedEvent;
		PlayButton.GetComponent<ButtonScript> ().onTouchEnd += PlayButtonReleaseEvent;
		
		NextCarButton.GetComponent<ButtonScript> ().onTouchDown += NextCarButtonClickedEvent;
		NextCarButton.GetComponent<ButtonScript> ().onTouchEnd += NextCarButtonReleaseEvent;
		
		PreviousCarButton.GetComponent<ButtonScript> ().onTouchDown += PreviousCarButtonClickedEvent;
		PreviousCarButton.GetComponent<ButtonScript> ().onTouchEnd += PreviousCarButtonReleaseEvent;
		
		HomeButton.GetComponent<ButtonScript> ().onTouchDown += HomeButtonClickedEvent;
		HomeButton.GetComponent<ButtonScript> ().onTouchEnd += HomeButtonReleaseEvent;

		iTween.PunchRotation (PlayButton, new Vector3(0,0,20), 2.3f);
		iTween.PunchRotation (NextCarButton, new Vector3(0,0,20), 2.3f);
		iTween.PunchRotation (PreviousCarButton, new Vector3(0,0,20), 2.3f);
		iTween.PunchRotation (HomeButton, new Vector3(0,0,20), 2.3f);

		punchAmount = new Vector3 (1, 1, 1);

		// Base bar widths are read once, from the bars of the car selected when the scene starts.
		// The same three widths are reused later for every car.
		speedXvalues = speed [GameConstants.SelectedCar].transform.localScale.x;
		gearsXvalues = gears [GameConstants.SelectedCar].transform.localScale.x;
		steerXvalues = steer [GameConstants.SelectedCar].transform.localScale.x;

		// Bar width is the base width divided by 150 times the car's speedvalues entry. For
		// example, a base of 2 and a value of 75 gives 1, and a value of 150 keeps the base width.
		// Gears and steer work the same with divisors 5 and 30.
		speed [GameConstants.SelectedCar].transform.localScale = new Vector3 ((speedXvalues / 150) * speedvalues [GameConstants.SelectedCar],
		                                                                      speed [GameConstants.SelectedCar].transform.localScale.y, 
		                                                                      speed [GameConstants.SelectedCar].transform.localScale.z);
		
		gears [GameConstants.SelectedCar].transform.localScale = new Vector3 ((gearsXvalues / 5) * gearsvalues [GameConstants.SelectedCar],
		                                                                      gears [GameConstants.SelectedCar].transform.localScale.y, 
		                                                                      gears [GameConstants.SelectedCar].transform.localScale.z);
		
		steer [GameConstants.SelectedCar].transform.localScale = new Vector3 ((steerXvalues / 30) * steervalues [GameConstants.SelectedCar],
		                                                                      steer [GameConstants.SelectedCar].transform.localScale.y, 
		                                                                      steer [GameConstants.SelectedCar].transform.localScale.z);
		// Features calls calculations again, which gives the same widths because both use the
		// stored base widths, not the current scale.
		Features ();
	}
	
	void Update () 
	{
	
	}
	
	void PlayButtonClickedEvent()
	{
		Debug.Log ("CarSelectionScript : Play Button Clicked");
		PlayButtonSound ();
		Loading.SetActive (true);
		for (int i = 0; i < Cars.Length; i++) 
		{
			Cars [i].SetActive (false);
		}

		// All car models are hidden before the load, and the Loading object stays on screen while
		// the scene changes.
		Application.LoadLevel ("CarScene");
	}
	
	void PlayButtonReleaseEvent()
	{
		Debug.Log ("CarSelectionScript : Play Button Released");
	}
	
	void NextCarButtonClickedEvent()
	{
		Debug.Log ("CarSelectionScript : Next Car Button Clicked");
		PlayButtonSound ();
		GameConstants.SelectedCar++;
		ChangeCar ();
	}
	
	void NextCarButtonReleaseEvent()
	{
		Debug.Log ("CarSelectionScript : Next Car Button Released");

	}
	
	void PreviousCarButtonClickedEvent()
	{
		Debug.Log ("CarSelectionScript : Previous Car Button Clicked");
		PlayButtonSound ();
		GameConstants.SelectedCar--;
		ChangeCar ();
	}
	
	void PreviousCarButtonReleaseEvent()
	{
		Debug.Log ("CarSelectionScript : Previous Car Button Released");
	}
	
	void HomeButtonClickedEvent()
	{
		Debug.Log ("CarSelectionScript : Home Button Clicked");
		PlayButtonSound ();
	}
	
	void HomeButtonReleaseEvent()
	{
		Debug.Log ("CarSelectionScript : Home Button Released");
		// This scene change happens on release, unlike Play, which changes scene on press.
		Application.LoadLevel ("LevelSelectionScene");
	}

	void ChangeCar()
	{
		// Wraps the index into 0..TotalCars-1. With TotalCars 3, incrementing from 2 gives 3,
		// which becomes 0, and decrementing from 0 gives -1, which becomes 2. Cars and the stat
		// arrays must have at least TotalCars entries.
		if (GameConstants.SelectedCar > TotalCars - 1) 
		{
			GameConstants.SelectedCar = 0;
		} 
		else if (GameConstants.SelectedCar < 0) 
		{
			GameConstants.SelectedCar = TotalCars - 1;
		}

		// Every active model is turned off first, so exactly the selected model is left showing.
		for (int i = 0; i < Cars.Length; i++) 
		{
			if (Cars [i].activeSelf) 
			{
				Cars [i].SetActive (false);
			}
		}

		Cars [GameConstants.SelectedCar].SetActive (true);

		Features ();
	}

	/// <summary>
	/// Loops over speed.Length but turns off gears and steer by the same index, so those arrays
	/// must be at least as long as speed. Each punch scales the newly shown bars by up to 1 on each
	/// axis for one second.
	/// </summary>
	void Features()
	{
		calculations ();
		for (int i = 0; i < speed.Length; i++) 
		{
			if (speed [i].activeSelf) 
			{
				speed [i].SetActive (false);
				gears [i].SetActive (false);
				steer [i].SetActive (false);
			}
		}

		speed [GameConstants.SelectedCar].SetActive (true);
		gears [GameConstants.SelectedCar].SetActive (true);
		steer [GameConstants.SelectedCar].SetActive (true);

		iTween.PunchScale (speed[GameConstants.SelectedCar],punchAmount,1f);
		iTween.PunchScale (gears[GameConstants.SelectedCar],punchAmount,1f);
		iTween.PunchScale (steer[GameConstants.SelectedCar],punchAmount,1f);
	}

	void calculations()
	{
		speed [GameConstants.SelectedCar].transform.localScale = new Vector3 ((speedXvalues / 150) * speedvalues [GameConstants.SelectedCar],
		                                                     speed [GameConstants.SelectedCar].transform.localScale.y, 
		                                                     speed [GameConstants.SelectedCar].transform.localScale.z);

		gears [GameConstants.SelectedCar].transform.localScale = new Vector3 ((gearsXvalues / 5) * gearsvalues [GameConstants.SelectedCar],
		                                                                      gears [GameConstants.SelectedCar].transform.localScale.y, 
		                                                                      gears [GameConstants.SelectedCar].transform.localScale.z);


		steer [GameConstants.SelectedCar].transform.localScale = new Vector3 ((steerXvalues / 30) * steervalues [GameConstants.SelectedCar],
		                                                                      steer [GameConstants.SelectedCar].transform.localScale.y, 
		                                                                      steer [GameConstants.SelectedCar].transform.localScale.z);
	}

	void PlayButtonSound()
	{
		// A stored 1 means sound is on. The click plays the AudioSource on the object named
		// "AudioS", found by name on each click.
		if (PlayerPrefs.GetInt (GameConstants.Sound) == 1) 
		{
			GameObject.Find ("AudioS").GetComponent<AudioSource> ().audio.Play ();
		}
	}

	void PlayMusic()
	{
		if (PlayerPrefs.GetInt (GameConstants.Music) == 1) 
		{
			// The main camera's AudioSource carries the music, and any value other than 1 stops
			// it.
			Camera.main.GetComponent<AudioSource>().audio.Play();
		}
		else
		{
			Camera.main.GetComponent<AudioSource>().audio.Stop();
		}
	}
}
