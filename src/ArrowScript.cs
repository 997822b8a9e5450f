using UnityEngine;

public class ArrowScript : MonoBehaviour {
    
    [HideInInspector]
    public Transform Target;
	
	// Update is called once per frame
	void Update () {
            if (Target != null)
            {
                // Turns the forward axis toward the target each frame; with no target the last
                // rotation stays.
                transform.LookAt(Target.position);
            }
	}
}
