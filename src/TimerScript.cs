/*
 * Counts down a level's time limit once per second and shows it as minutes:seconds in a TextMesh.
 * The limit is read from the level table for the current level. The countdown coroutine is started
 * and stopped by name, and isCoroutine records whether it is running so that pause and resume do
 * not start a second copy. When time drops below zero the loop ends and IsTimeOver becomes true.
 */
using UnityEngine;
using System.Collections;

public class TimerScript : MonoBehaviour 
{
	[HideInInspector]
	private int time;
    int TotalTime;
	public TextMesh timer;
	int Minutes, Seconds;
	bool IsTimeOver;
    bool isCoroutine;
	void Start ()
	{
		time = LevelDesignScript.GetLevelArraySingleElement(GameConstants.CurrentLevel,0);
		// For example, 125 seconds shows as 2:05, because seconds below 10 get a leading zero.
		timer.text =(time/60) + ":" + ((time%60)<10 ? "0" : "") + (time % 60); 
        isCoroutine = false;
		IsTimeOver = false;
        TotalTime = time;
		StartCoroutine ("countdown");
	}
	
	IEnumerator countdown()
	{
       isCoroutine = true;
		while(time > -1)
		{
			// When the game pause flag is set, PauseTimer stops this coroutine by name.
			if(GameConstants.IsGamePaused)
				PauseTimer();
			yield return new WaitForSeconds(1);
			Minutes = time / 60;
			Seconds = time % 60;
			if(Seconds ==0)
			{
				// A whole minute such as 60 shows as 1:00.
				timer.text = Minutes +":"+ Seconds+"0";	
			}
			else if (Seconds < 10) 
			{
				timer.text = Minutes +":0"+ Seconds ;
			}
			else
			{
				timer.text = Minutes +":"+ Seconds ;				
			}
			time--;
		}
		
		IsTimeOver=true;
	 }

    public int GetElapsedTime()
    {
       
        // Negative remaining time counts as zero; with a total of 90 and a time of -1, this
        // returns 90.
        return TotalTime - (time > 0 ? time : 0);
    }

    public int GetRemainingTime()
    {
        
        return time;
    }
	public bool GetIsTimeOver()
	{
		return IsTimeOver;	
	}
	public void StartTimer()
	{
        Debug.Log("TimerScript: Timer is Started");
		time = TotalTime;
		IsTimeOver = false;
        StartCoroutine("countdown");
	}

	public void StopTimer()
	{
		if(isCoroutine)
		{
            Debug.Log("TimerScript: Timer is Stoped");
			IsTimeOver = true;
			timer.text = "0:00";
			isCoroutine=false;
			// Setting time to -1 makes GetElapsedTime report the full total.
			time=-1;
			StopCoroutine("countdown");
		}
	}

	public void PauseTimer()
	{
		if(isCoroutine)
		{
            Debug.Log("TimerScript: Timer is Paused");
			isCoroutine = false;
			StopCoroutine("countdown");
		}
	}

	public void ResumeTimer()
	{
		if(!isCoroutine)
		{
            Debug.Log("TimerScript: Timer is Resumed");
            StartCoroutine("countdown");
		}
	}
}
