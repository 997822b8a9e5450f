/*
 * Turns a click or tap on this object's collider into press and release events. A ray is cast from
 * hudCamera through the mouse (Windows editor) or each touch (Android). On press the button grows
 * by 0.1 in x and y, shows the pressed sprite and raises onTouchDown. On release it restores its
 * scale, sets the sprite and raises onTouchEnd. Sound, Music and HeadLight buttons keep an on/off
 * look that flips on each release. Start sets the Sound and Music look from PlayerPrefs. Other
 * scripts subscribe to the two events in their own Start.
 */
using UnityEngine;
public class ButtonScript : MonoBehaviour 
{
	public enum ButtonType
	{
		Normal,
		Sound,
		Music,
		HeadLight
	}
	public Sprite NormalState;
	public Sprite PressedState;
	public Camera hudCamera;
	public delegate void OnClick();
	public event OnClick onTouchDown;
	public event OnClick onTouchEnd;
	/// <summary>
	/// Scale captured in Start; release always restores this value instead of subtracting the 0.1
	/// grow, so repeated presses never accumulate size.
	/// </summary>
	private Vector3 ActualScale;
	private bool isButtonClicked;
	public ButtonType ButtonTypeObj;
	/// <summary>
	/// For Sound, Music and HeadLight buttons, true means the pressed sprite is showing. Each
	/// release flips it. HeadLight always starts false because Start reads no setting for it.
	/// </summary>
	private bool isTouchedOnOffButton;
	public bool isEnabled;
	RaycastHit hit;
	Ray ray;
	/// <summary>
	/// A value of -1 means no finger owns the press. Otherwise it holds the fingerId of the touch
	/// that began on the button, so only that finger's Ended phase can release it.
	/// </summary>
	private float fingerId = -1;

	void Start () 
	{
		ActualScale = transform.localScale;
		isButtonClicked = false;
		isTouchedOnOffButton = false;

		if (ButtonTypeObj == ButtonType.Sound) 
		{
			// A stored 0 starts the toggle in its pressed look. A missing key also reads as 0,
			// because GetInt returns 0 by default.
			if (PlayerPrefs.GetInt (GameConstants.Sound) == 0) 
			{
				isTouchedOnOffButton = true;
				transform.GetComponent<SpriteRenderer> ().sprite = PressedState;
			}
		}

		if (ButtonTypeObj == ButtonType.Music) 
		{
			if (PlayerPrefs.GetInt (GameConstants.Music) == 0) 
			{
				isTouchedOnOffButton = true;
				transform.GetComponent<SpriteRenderer> ().sprite = PressedState;
			}
		}
	}

	void PlaySound()
	{
		
	}

	void Update () 
	{
		// Mouse input is read only in the Windows editor and touches only on Android. On any other
		// platform Update does nothing.
		if (Application.platform == RuntimePlatform.WindowsEditor) 
		{
			ray = hudCamera.ScreenPointToRay (Input.mousePosition);

			// Only the first collider along the ray counts, so another collider in front of this
			// one blocks the press.
			if (Input.GetMouseButtonDown (0) && isEnabled && Physics.Raycast (ray, out hit) && hit.collider == transform.collider) 
			{

					transform.localScale += new Vector3 (0.1f, 0.1f, 0);

					if (PressedState) 
					{
						transform.GetComponent<SpriteRenderer> ().sprite = PressedState;
					}

					isButtonClicked = true;
					onTouchDown ();
			}

			// Release needs no hit test: letting go of the mouse anywhere finishes a press that
			// began on the button.
			if (isButtonClicked && Input.GetMouseButtonUp (0)) 
			{
				isButtonClicked = false;

				transform.localScale = ActualScale;

				if (ButtonTypeObj == ButtonType.Sound || ButtonTypeObj == ButtonType.Music || ButtonTypeObj == ButtonType.HeadLight) 
				{
					isTouchedOnOffButton = !isTouchedOnOffButton;

					if (isTouchedOnOffButton) 
					{
						transform.GetComponent<SpriteRenderer> ().sprite = PressedState;
					} 
					else 
					{
						transform.GetComponent<SpriteRenderer> ().sprite = NormalState;
					}
				} 
				else 
				{
					transform.GetComponent<SpriteRenderer> ().sprite = NormalState;
				}

				onTouchEnd ();
			}


		} 

		else if (Application.platform == RuntimePlatform.Android) 
		{
			

			if(Input.touchCount > 0 && isEnabled)
			{
				// Every touch is checked each frame. The latest finger to begin on the button
				// overwrites fingerId and becomes the only one whose release counts.
				for(int i = 0; i < Input.touchCount; i++)
				{
					ray = hudCamera.ScreenPointToRay (Input.GetTouch(i).position);

					if(Input.GetTouch(i).phase == TouchPhase.Began)
					{
						if (Physics.Raycast (ray, out hit) && hit.collider == transform.collider) 
						{
							transform.localScale += new Vector3 (0.1f, 0.1f, 0);
							
							if (PressedState) 
							{
								transform.GetComponent<SpriteRenderer> ().sprite = PressedState;
							}
							
							isButtonClicked = true;

							fingerId = Input.GetTouch(i).fingerId;

							onTouchDown ();
						}
					}

					if(Input.GetTouch(i).phase == TouchPhase.Moved)
					{
					}

					if(Input.GetTouch(i).phase == TouchPhase.Ended)
					{
						if (Input.GetTouch(i).fingerId == fingerId) 
						{
							fingerId = -1;
							if(isButtonClicked)
							{
								isButtonClicked = false;
								
								transform.localScale = ActualScale;
								
								if (ButtonTypeObj == ButtonType.Sound || ButtonTypeObj == ButtonType.Music || ButtonTypeObj == ButtonType.HeadLight) 
								{
									isTouchedOnOffButton = !isTouchedOnOffButton;
									
									if (isTouchedOnOffButton) 
									{
										transform.GetComponent<SpriteRenderer> ().sprite = PressedState;
									} 
									else 
									{
										transform.GetComponent<SpriteRenderer> ().sprite = NormalState;
									}
								} 
								else 
								{
									transform.GetComponent<SpriteRenderer> ().sprite = NormalState;
								}
								
								onTouchEnd ();
							}
						}
					}
				}
			}

		}
	}

	public string GetButtonTag()
	{
		return(transform.gameObject.tag);
	}

	public void GetButtonTag1()
	{
		if (Application.platform == RuntimePlatform.WindowsEditor) 
		{
			ray = hudCamera.ScreenPointToRay (Input.mousePosition);
			if (Input.GetMouseButtonDown (0) && Physics.Raycast (ray, out hit) && hit.collider == transform.collider) 
			{
			}
		}
		else if (Application.platform == RuntimePlatform.Android) 
		{
			if(Input.touchCount > 0 && isEnabled)
			{
				for(int i = 0; i < Input.touchCount; i++)
				{
					ray = hudCamera.ScreenPointToRay (Input.GetTouch(i).position);
					
					if(Input.GetTouch(i).phase == TouchPhase.Began)
					{
						if (Physics.Raycast (ray, out hit) && hit.collider == transform.collider) 
						{
						}
					}
					
					if(Input.GetTouch(i).phase == TouchPhase.Moved)
					{
					}
					
					if(Input.GetTouch(i).phase == TouchPhase.Ended)
					{
						if (Input.GetTouch(i).fingerId == fingerId) 
						{
							fingerId = -1;
						}
					}
				}
			}
			
		}
	}
}
