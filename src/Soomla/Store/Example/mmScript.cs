/*
 * Runs the main menu. On Start it seeds default settings on first launch, loads the ad networks
 * and banner once per run, and sets up the store while ads are enabled. It then starts the music,
 * wires every button's touch events and slides the buttons into place. Settings live in
 * PlayerPrefs as 0/1 integers, and static GameConstants flags keep one-time setup from repeating
 * when the scene reloads. The back key or an Exit release shows the exit dialog and disables all
 * buttons, and Update re-enables them on any frame the dialog is inactive. Buying the remove-ads
 * good sets the ads flag to 0 and reloads the scene.
 */
using UnityEngine;
using System.Collections.Generic;
using Soomla.Store;

namespace Soomla.Store.Example
{
	public class mmScript : MonoBehaviour 
	{
		public GameObject PlayButton;
		public GameObject MusicButton;
		public GameObject SoundButton;
		public GameObject RateUsButton;
		public GameObject MoreAppsButton;
		public GameObject ExitButton;
		public GameObject ExitDialogeObj;
		public GameObject RemoveAdsButton;
		Vector3 CenterPos;

		void Start ()
		{

			// GetInt returns 0 for a missing key, so this runs only until the key is stored as 1;
			// it turns music, sound and ads on.
			if(PlayerPrefs.GetInt(GameConstants.IsAFirstTime) == 0)
			{	
				PlayerPrefs.SetInt(GameConstants.Music, 1);
				PlayerPrefs.SetInt(GameConstants.Sound, 1);
				PlayerPrefs.SetInt(GameConstants.IsAFirstTime, 1);
				PlayerPrefs.SetInt(GameConstants.IsAdsEnabled, 1);
			}
			// The static flag lasts across scene loads within a run, so the ad networks load and
			// the banner shows only on the first menu visit.
			if(GameConstants.IsFirstTimeGameStart)
			{
				AdNetworkScript.LoadAdNetworks();
				AdNetworkScript.ShowAdmobBanner();

				GameConstants.IsFirstTimeGameStart=false;
			}
			// The handlers are attached before Initialize so that they receive the store's events.
			if(!GameConstants.IsSoomlaStoreInitialized && PlayerPrefs.GetInt (GameConstants.IsAdsEnabled) == 1)
			{
				try
				{	
					StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
					StoreEvents.OnMarketPurchase += onMarketPurchase;
					SoomlaStore.Initialize(new GameAssets()); 
					// Set only after Initialize returns without throwing; on an exception the
					// catch just logs it and leaves the flag false.
					GameConstants.IsSoomlaStoreInitialized = true;
				}
				catch (System.Exception e) 
				{
					Debug.Log("SOOMLA STORE NOT INITIALIZED :"+ e.ToString());
				}
			}
			// Music starts only when it is not already playing, so coming back to the menu does
			// not restart the track.
			if(!GameObject.Find("HudCamera").GetComponent<AudioSource>().audio.isPlaying)
			{
				PlayMusic();
			}
			PlayButton.GetComponent<ButtonScript>().onTouchDown += PlayButtonTouchDownEvent;
			PlayButton.GetComponent<ButtonScript>().onTouchEnd += PlayButtonTouchEndEvent;

			MusicButton.GetComponent<ButtonScript>().onTouchDown += MusicButtonTouchDownEvent;
			MusicButton.GetComponent<ButtonScript>().onTouchEnd += MusicButtonTouchEndEvent;

			SoundButton.GetComponent<ButtonScript>().onTouchDown += SoundButtonTouchDownEvent;
			SoundButton.GetComponent<ButtonScript>().onTouchEnd += SoundButtonTouchEndEvent;

			RateUsButton.GetComponent<ButtonScript>().onTouchDown += RateUsButtonTouchDownEvent;
			RateUsButton.GetComponent<ButtonScript>().onTouchEnd += RateUsButtonTouchEndEvent;

			MoreAppsButton.GetComponent<ButtonScript>().onTouchDown += MoreAppsButtonTouchDownEvent;
			MoreAppsButton.GetComponent<ButtonScript>().onTouchEnd += MoreAppsButtonTouchEndEvent;

			ExitButton.GetComponent<ButtonScript>().onTouchDown += ExitButtonTouchDownEvent;
			ExitButton.GetComponent<ButtonScript>().onTouchEnd += ExitButtonTouchEndEvent;

			RemoveAdsButton.GetComponent<ButtonScript>().onTouchDown += RemoveAdsButtonClickEvent;
			RemoveAdsButton.GetComponent<ButtonScript>().onTouchEnd += RemoveAdsButtonReleaseEvent;

			// Once a purchase has stored 0, every menu load hides the remove-ads button and
			// destroys the banner.
			if(PlayerPrefs.GetInt(GameConstants.IsAdsEnabled)==0)
			{	
				RemoveAdsButton.SetActive(false);
				AdNetworkScript.DestroyAdmobBanner();
			}
			
			string EaseType="easeOutExpo";
			// Slides each button to fixed world coordinates over one second. Play, RateUs,
			// MoreApps and Exit share one x, Music and Sound share one y, and RemoveAds has its
			// own x.
			iTween.MoveTo(PlayButton, iTween.Hash("x", 1.849468f, "time", 1f,"easeType", EaseType));
			iTween.MoveTo(MusicButton, iTween.Hash("y",-0.7761692f, "time", 1f,"easeType", EaseType));
			iTween.MoveTo(SoundButton, iTween.Hash("y", -0.7761692f, "time", 1f,"easeType", EaseType));
			iTween.MoveTo(RateUsButton, iTween.Hash("x", 1.849468f, "time", 1f,"easeType", EaseType));
			iTween.MoveTo(MoreAppsButton, iTween.Hash("x", 1.849468f, "time", 1f,"easeType", EaseType));
			iTween.MoveTo(RemoveAdsButton, iTween.Hash("x", 2.818231f, "time", 1f,"easeType", EaseType));
            iTween.MoveTo(ExitButton, iTween.Hash("x", 1.849468f, "time", 1f, "easeType", EaseType));
            // The world-space screen center at the near clip plane, used as the exit dialog's
            // target.
            CenterPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, Camera.main.nearClipPlane));
		}

		public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra) 
		{
			// Matched by item id against the single good declared in GameAssets; any other item is
			// only logged.
			if	(pvi.ItemId == GameAssets.NO_ADS_LTVG.ItemId)
			{
				Debug.Log ("Item Purchased Successfuly from market now and onward for lifetime");
				PlayerPrefs.SetInt(GameConstants.IsAdsEnabled,0);
				// Reloading the current scene reruns Start, which now sees ads disabled.
				Application.LoadLevel (Application.loadedLevel);
			}
			else
			{
				Debug.Log ("pvi.ItemId == GameAssets.NO_ADS_LTVG.ItemId Not matched");
			}
		}

		void OnEnable()
		{
			
		}
		
		void Update()
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				OnBackButtonPressed();
			}

			// Because this check runs every frame, hiding the exit dialog in any way restores the
			// menu buttons on the next frame.
			if(!ExitDialogeObj.activeSelf)
			{
				OnCancel();
			}
		}
		
		/// <summary>
		/// Both x and y of the dialog are tweened to the center, and the buttons stay disabled
		/// until the dialog becomes inactive again.
		/// </summary>
		void OnBackButtonPressed()
		{
			ExitDialogeObj.SetActive(true);
			iTween.MoveTo(ExitDialogeObj, iTween.Hash("x", CenterPos.x,"y",CenterPos.y, "time", 1f, "easeType", "easeOutElastic"));
			PlayButton.GetComponent<ButtonScript>().isEnabled=false;
			MusicButton.GetComponent<ButtonScript>().isEnabled=false;
			SoundButton.GetComponent<ButtonScript>().isEnabled=false;
			RateUsButton.GetComponent<ButtonScript>().isEnabled=false;
			MoreAppsButton.GetComponent<ButtonScript>().isEnabled=false;
			RemoveAdsButton.GetComponent<ButtonScript>().isEnabled=false;
			ExitButton.GetComponent<ButtonScript>().isEnabled=false;
		}

		void OnCancel()
		{
			PlayButton.GetComponent<ButtonScript>().isEnabled=true;
			MusicButton.GetComponent<ButtonScript>().isEnabled=true;
			SoundButton.GetComponent<ButtonScript>().isEnabled=true;
			RateUsButton.GetComponent<ButtonScript>().isEnabled=true;
			MoreAppsButton.GetComponent<ButtonScript>().isEnabled=true;
			RemoveAdsButton.GetComponent<ButtonScript>().isEnabled=true;
			ExitButton.GetComponent<ButtonScript>().isEnabled=true;
		}
		
		void PlayButtonTouchDownEvent()
		{
			PlayButtonSound();
			Debug.Log("Play Button Clicked");
		}
		
		void PlayButtonTouchEndEvent()
		{
			Debug.Log("Play Button Released");

			string EaseType="easeOutExpo";
			// Only Play's tween carries the completion callback, so the scene change waits for its
			// one-second slide while the other buttons move off-screen alongside it.
			iTween.MoveTo(PlayButton, iTween.Hash("x", 7f, "time", 1f,"easeType", EaseType,"oncomplete","ChangeScene","oncompletetarget",gameObject));
			iTween.MoveTo(MusicButton, iTween.Hash("y",-3.18f, "time", 1f,"easeType", EaseType));
			iTween.MoveTo(SoundButton, iTween.Hash("y", -3.18f, "time", 1f,"easeType", EaseType));
			iTween.MoveTo(RateUsButton, iTween.Hash("x", 7f, "time", 1f,"easeType", EaseType));
			iTween.MoveTo(MoreAppsButton, iTween.Hash("x", 7f, "time", 1f,"easeType", EaseType));
			iTween.MoveTo(RemoveAdsButton, iTween.Hash("x", 7f, "time", 1f,"easeType", EaseType));
			iTween.MoveTo(ExitButton, iTween.Hash("x", 7f, "time", 1f,"easeType", EaseType));
		}
		
		void ChangeScene()
		{
			Application.LoadLevel("LevelSelectionScene");	
		}
		
		void MusicButtonTouchDownEvent()
		{
			Debug.Log("Music Button Clicked");
			// The stored flag flips between 0 and 1 first, so PlayMusic below acts on the new
			// value.
			if (PlayerPrefs.GetInt(GameConstants.Music) == 0) 
			{
				PlayerPrefs.SetInt(GameConstants.Music, 1);
			}
			else
			{
				PlayerPrefs.SetInt(GameConstants.Music, 0);
			}
			PlayButtonSound();
			PlayMusic();
		}
		
		void MusicButtonTouchEndEvent()
		{
			Debug.Log("Music Button Released");
		}
		
		void SoundButtonTouchDownEvent()
		{
			Debug.Log("Sound Button Clicked");
			// The click plays before the toggle, so turning sound off still clicks while turning
			// it on does not.
			PlayButtonSound();
			if (PlayerPrefs.GetInt(GameConstants.Sound) == 0) 
			{
				PlayerPrefs.SetInt(GameConstants.Sound, 1);
			}
			else
			{
				PlayerPrefs.SetInt(GameConstants.Sound, 0);
			}
		}
		
		void SoundButtonTouchEndEvent()
		{
			Debug.Log("Sound Button Released");
		}
		
		void RateUsButtonTouchDownEvent()
		{
			Debug.Log("RateUs Button Clicked");
			PlayButtonSound();
			// Marks the app as rated before opening the store page, in the same way the rate-us
			// dialog does.
			PlayerPrefs.SetInt(GameConstants.IsAppRated,1);
			Application.OpenURL(GameConstants.RateUsLink);
		}
		
		void RateUsButtonTouchEndEvent()
		{
			Debug.Log("RateUs Button Released");
		}
		
		void MoreAppsButtonTouchDownEvent()
		{
			Debug.Log("MoreApps Button Clicked");
			PlayButtonSound();
			Application.OpenURL(GameConstants.MoreAppsLink);
		}
		
		void MoreAppsButtonTouchEndEvent()
		{
			Debug.Log("MoreApps Button Released");
		}
		
		void ExitButtonTouchDownEvent()
		{
			Debug.Log("Exit Button Clicked");
			PlayButtonSound();
		}
		
		void ExitButtonTouchEndEvent()
		{
			Debug.Log("Exit Button Released");
			// Shown as the back key shows it, once the button is released: a disabled button
			// would ignore its own touch end.
			OnBackButtonPressed();
		}
		
		void PlayButtonSound()
		{
			if(PlayerPrefs.GetInt(GameConstants.Sound) == 1)
			{
				// Plays whatever clip is assigned to the AudioS object's source.
				GameObject.Find("AudioS").GetComponent<AudioSource>().audio.Play();
			}
		}
		
		void PlayMusic()
		{
			// Starts or stops the HudCamera source to match the stored music flag.
			if (PlayerPrefs.GetInt(GameConstants.Music) == 1) 
			{
				GameObject.Find("HudCamera").GetComponent<AudioSource>().audio.Play();
			}
			else
			{
				GameObject.Find("HudCamera").GetComponent<AudioSource>().audio.Stop();
			}
		}

		void RemoveAdsButtonClickEvent()
		{
			try
			{
				// Starts a market purchase of the remove-ads good; success is reported later
				// through onMarketPurchase, and an unknown item id is only logged.
				StoreInventory.BuyItem(GameAssets.NO_ADS_LTVG.ItemId);
			}
			catch (VirtualItemNotFoundException e)
			{
				SoomlaUtils.LogError("In APP Purchase : ",e.Message);
			}
		}

		void RemoveAdsButtonReleaseEvent()
		{
			
		}

		/// <summary>
		/// Subscribed in Start before store initialization; it only logs.
		/// </summary>
		public void onSoomlaStoreInitialized()
		{
			Debug.Log("SOOMLA STORE INITIALIZATION EVENT TRIGGERED SUCCESFULLY !");
		}

	}
}
