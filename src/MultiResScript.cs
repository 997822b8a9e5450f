using UnityEngine;

///<Summary>
///MultiResScript : Hud Background fitting code for all device
/// </ Summary> 

/**
 * This class is basically determine the background element for all the mobile device.
 * It also check the orthographicSize parameters of camera which is the one which for
 * logics I had created
 */ 

[ExecuteInEditMode]
public class MultiResScript : MonoBehaviour {
	
	//Eligble
	public Camera HudCamera;				//Camera
	float BaseWidth = 800;					//800 For Landscape
	float BaseHeight = 480;					//480 for Landscape		
	public bool isMultiResPos = false;		//If Its for repositoring objects/Sets true

	//Execution for first Time
	void Start () {

		//It Indicates we're creating positions for windows
		if (isMultiResPos) {
			// Positioning mode forces the camera to the 800:480 aspect instead of scaling this
			// object.
			HudCamera.aspect = BaseWidth / BaseHeight;
		} else {
			MultiResFunc ();
		}
	
	}

	//Our multi-resolution method
	void MultiResFunc()
	{
		//Subunits
		float w1 = BaseWidth / 100;
		float h1 = BaseHeight / 100;
		
		float defScreenSize = (HudCamera.orthographicSize) * 2;
		
		float w2 = defScreenSize / Screen.height * Screen.width;

		// Visible height is twice orthographicSize, and the base is 8 x 4.8 units. Size 5 on
		// 1280x720 gives a width of 17.78 and a scale of 2.22 x 2.08.
		transform.localScale = new Vector3 (w2/w1, defScreenSize/h1, 1);


	}


}//End Class : MultiResScript
