/*
 * Runs a level's checkpoints one at a time. Start collects the children of the object named Level
 * plus the current level number, hides them and the other Level objects, and shows the first
 * checkpoint. Each frame, an inactive current checkpoint counts as reached: the next one is shown,
 * the arrow is retargeted and the counter drops. After the last checkpoint, IsLevelFinished is set
 * for HudCameraScript.
 */
using UnityEngine;

public class LevelCheckPointsScript : MonoBehaviour {
	public GameObject[] LevelCheckPoint ;
	
	public ArrowScript[] ArrowScriptObj;
	public GameObject NotificationDialoge;
	public TextMesh CheckPointText;
	int CheckPointsCount;
	
	
	public GameObject[] UIElements;
	

	Vector3 CenterPos;
	
	public AudioClip ChkPointAchieveSound;
	
	void Start () 
	{	
		CenterPos = GameObject.Find("HudCamera").camera.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, GameObject.Find("HudCamera").camera.nearClipPlane));
		
		GameConstants.CurrentCheckPoint =0;
		// The level object needs at least one child, since element 0 is used below.
		LevelCheckPoint = new GameObject[GameObject.Find("Level"+ GameConstants.CurrentLevel).transform.childCount];
		CheckPointsCount = LevelCheckPoint.Length;
		
		for(int i=0; i< CheckPointsCount;i++)
		{
			LevelCheckPoint[i] = GameObject.Find("Level"+ GameConstants.CurrentLevel).transform.GetChild(i).gameObject;
			LevelCheckPoint[i].SetActive(false);	
		}
		
		// Runs after the checkpoints are collected, because GameObject.Find skips inactive
		// objects; every Level object from 0 to TotalLevels-1 must exist and be active at this
		// point.
		for(int i=0; i< GameConstants.TotalLevels;i++)
		{	
			if(i != GameConstants.CurrentLevel)
			GameObject.Find("Level"+i).SetActive(false);
		}
		
		
		
		LevelCheckPoint[0].SetActive(true);

		ArrowScriptObj[GameConstants.SelectedCar].Target = LevelCheckPoint[0].transform;
	
		Debug.Log("Arrow Target = " + LevelCheckPoint[0].transform.name);
	
		CheckPointText.text = "CheckPoint " + CheckPointsCount + "/"+ CheckPointsCount;
		

	}
	
	void Update () 	
	{	
		// A checkpoint is treated as reached once it has been deactivated. With 3 checkpoints the
		// text goes 3/3, 2/3, 1/3, then 0/3 when the index reaches 3; the index check then keeps
		// later frames idle.
		if(GameConstants.CurrentCheckPoint < LevelCheckPoint.Length && (LevelCheckPoint[GameConstants.CurrentCheckPoint].activeSelf == false))
		{
			GameConstants.CurrentCheckPoint++;
			if(GameConstants.CurrentCheckPoint < LevelCheckPoint.Length)
			{	
				LevelCheckPoint[GameConstants.CurrentCheckPoint].SetActive(true);
				ArrowScriptObj[GameConstants.SelectedCar].Target = LevelCheckPoint[GameConstants.CurrentCheckPoint].transform;
				
				// CheckPointsCount - 1 are still to reach: with 3 checkpoints, the first pass shows 2
				// and the next 1.
				NotificationDialoge.GetComponent<NotificationDialogeScript>().SetText((CheckPointsCount-1)+ " CHECKPOINT REMAINING! ");
				NotificationDialoge.SetActive(true);
				iTween.MoveTo(NotificationDialoge, iTween.Hash
				(
				"x",CenterPos.x,
				"time",1.5f, 
				"easeType","spring")
				);

				Debug.Log("New Target Name : " + ArrowScriptObj[GameConstants.SelectedCar].Target.name);
				CheckPointsCount--;	
				
				if(PlayerPrefs.GetInt(GameConstants.Sound) == 1)
				{
				Camera.main.GetComponent<AudioSource>().clip = ChkPointAchieveSound;
				Camera.main.GetComponent<AudioSource>().Play();
				}
				CheckPointText.text = "CheckPoint " + CheckPointsCount + "/"+ LevelCheckPoint.Length;
			
			}	
			
			else
			{
				CheckPointText.text = "CheckPoint 0/"+ LevelCheckPoint.Length;
				GameConstants.IsLevelFinished = true;
				Debug.Log("Level Finished = " +GameConstants.IsLevelFinished);
			}
			
		}		
	}
	
	void MoveUIElementsDown()
	{
		// Each element moves 0.4 units down from its current position, over one second.
		for(int i=0;i<UIElements.Length;i++)
		{
			iTween.MoveTo(UIElements[i], iTween.Hash(
			"y",UIElements[i].transform.position.y - 0.4f,
			"time",1.0f, 
			"easeType","linear")
			);	
		}
	
	}
	
	void MoveUIElementsUp()
	{
		// Each element moves 0.4 units up from its position at call time, after a 3 second delay.
		for(int i=0;i<UIElements.Length;i++)
		{
			iTween.MoveTo(UIElements[i], iTween.Hash(
			"delay",3.0f, 
			"y",UIElements[i].transform.position.y + 0.4f,
			"time",1.0f, 
			"easeType","linear")
			);	
		}
	
	}
}
