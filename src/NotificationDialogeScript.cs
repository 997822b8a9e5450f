using UnityEngine;
using System.Collections;

public class NotificationDialogeScript : MonoBehaviour {

    //Text Messahe String Reference
    public TextMesh NotificationText;

    Vector3 InitialPos;                 //Initial Position
    Vector3 CenterPos;                  //Center Screen Position
    private string nText;               //Private Text
    
	// Use this for initialization
	void Start () {
		Debug.Log("NotificationDialogeScript: OnStart()");
        
        CenterPos = GameObject.Find("HudCamera").GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, GameObject.Find("HudCamera").GetComponent<Camera>().nearClipPlane));
        this.transform.position = new Vector3(this.transform.position.x, CenterPos.y, this.transform.position.z);
        // The y is centred on screen, and this spot is where FadeOutMe slides back to.
        InitialPos = this.transform.position;
    }

    //On Enable
    void OnEnable()
    {
        Debug.Log("NotificationDialogeScript: OnEnable()");

		//Assign
		NotificationText.text = nText;

        //Assign Default
        StartCoroutine(FadeOutMe());        
    }

	//Func to Fade it out
	IEnumerator FadeOutMe(){
		Debug.Log ("NotificationDialogeScript: FadeOutMe()");

		//Wait Here
        //WAITING
		yield return new WaitForSeconds(2f);


		// After 2 s it slides back to the starting x over 1 s, then HideMe disables it, so each
		// enable shows the text once.
		iTween.MoveTo(this.transform.gameObject, iTween.Hash("x", InitialPos.x, "time", 1f, "easeType", "linear","oncomplete","HideMe","oncompletetarget",this.transform.gameObject));
		
	}

	//Func to Hide it
	void HideMe(){
		Debug.Log ("NotificationDialogeScript: HideMe()");
		transform.gameObject.SetActive (false);
	}

	/// <summary>
	/// Must be called before the object is enabled, because OnEnable copies this text in.
	/// </summary>
	public void SetText(string text){
		nText = text;
	}//EndFunc SetText()

}//End Class NotificationDialogeScript<MonoBehaviour>
