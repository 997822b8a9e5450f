/*
 * Raises and lowers a checkpoint barrier as the object tagged Player nears or leaves, and removes
 * the checkpoint when the player drives through. Within 25 units, BarrierAnim plays forward on
 * each active child that has an Animation. Beyond 25 units, it plays backward from its end.
 * AnimateBarrier makes each direction start once per crossing, and at exactly 25 units neither
 * branch runs.
 */
using UnityEngine;

public class DestroyCheckPointScript : MonoBehaviour 
{
	private bool AnimateBarrier;

	void Update () 
	{
		if (Vector3.Distance (transform.position, GameObject.FindWithTag ("Player").transform.position) < 25f && AnimateBarrier == false) 
		{
			for (int i = 0; i < transform.childCount; i++) 
			{
				if (transform.GetChild (i).gameObject.activeSelf && transform.GetChild (i).gameObject.GetComponent<Animation> ()) 
				{
					AnimateBarrier = true;

					// Starting at normalizedTime 0 with speed 1 plays the clip forward. The later
					// branch uses 1 and -1 to play the same clip in reverse.
					transform.GetChild (i).gameObject.GetComponent<Animation> () ["BarrierAnim"].normalizedTime = 0f;
					transform.GetChild (i).gameObject.GetComponent<Animation> () ["BarrierAnim"].speed = 1;
					transform.GetChild (i).gameObject.GetComponent<Animation> ().Play ("BarrierAnim");
				}
			}
		}

		if (Vector3.Distance (transform.position, GameObject.FindWithTag ("Player").transform.position) > 25f && AnimateBarrier == true) 
		{
			for (int i = 0; i < transform.childCount; i++) 
			{
				if (transform.GetChild (i).gameObject.activeSelf && transform.GetChild (i).gameObject.GetComponent<Animation> ()) 
				{
					AnimateBarrier = false;

					transform.GetChild (i).gameObject.GetComponent<Animation> () ["BarrierAnim"].normalizedTime = 1f;
					transform.GetChild (i).gameObject.GetComponent<Animation> () ["BarrierAnim"].speed = -1;
					transform.GetChild (i).gameObject.GetComponent<Animation> ().Play ("BarrierAnim");
				}
			}
		}

	}

	void OnTriggerEnter(Collider other)
	{
		// Checking the collider's root tag lets any child collider of the player object trigger
		// the checkpoint.
		if (other.transform.root.tag == "Player" && transform.gameObject.activeSelf) 
		{
			AnimateBarrier = false;

			Debug.Log ("Check Point Destroyed");
			transform.gameObject.SetActive (false);
		}
	}
	
}
