/*
 * A chase camera that follows whichever entry of car is picked by GameConstants.SelectedCar. Start
 * hides the other cars and moves the chosen one to the carPositions entry for the current level.
 * FixedUpdate reads the car's physics to set the wanted yaw and the field of view. LateUpdate then
 * eases the camera's yaw and height toward those targets. It places the camera distance units
 * behind the car and aims it at the car.
 */
using UnityEngine;

[AddComponentMenu("CarPhys/Scripts/Car Camera Script")]
public class CarCameraControlScript : MonoBehaviour
{	
	public float distance = 6.4f;
	public float height = 1.4f;
	public float rotationDamping = 3.0f;
	public float heightDamping = 2.0f;
	public float zoomRacio = 0.5f;
	public float DefaultFOV = 60;
	public bool rotate = true;

	public Transform [] car;
	private Vector3 rotationVector;
	
	void Start()
	{
		for (int i = 0; i < car.Length; i++) 
		{
			if (i != GameConstants.SelectedCar) 
			{
				car[i].gameObject.SetActive(false);
			}
		}

		car[GameConstants.SelectedCar].gameObject.transform.position = carPositions [GameConstants.CurrentLevel].transform.position;
		car[GameConstants.SelectedCar].gameObject.transform.rotation = carPositions [GameConstants.CurrentLevel].transform.rotation;
	}

	public Transform [] carPositions;

	void LateUpdate() 
	{
		if (GameConstants.IsLevelFinished) 
		{
			Debug.Log ("LEVEL FINISHED ==============================");
			// Once the level is finished, height stays at 25, so the camera eases up toward 25
			// units above the car.
			height = 25;
		}

		float wantedAngle = rotationVector.y;
		float wantedHeight = car[GameConstants.SelectedCar].position.y + height;

		float myAngle = transform.eulerAngles.y;
		float myHeight = transform.position.y;

		// Damping times deltaTime is the lerp fraction each frame. With rotationDamping 3 at 60
		// fps, about 5% of the remaining gap closes per frame.
		myAngle = Mathf.LerpAngle(myAngle, wantedAngle, rotationDamping * Time.deltaTime);
		myHeight = Mathf.Lerp(myHeight, wantedHeight, heightDamping * Time.deltaTime);

		Quaternion currentRotation = Quaternion.Euler(0, myAngle, 0);
		transform.position = car[GameConstants.SelectedCar].position;
		transform.position -= currentRotation * Vector3.forward * distance;
		transform.position = new Vector3(transform.position.x,myHeight,transform.position.z);

		transform.LookAt(car[GameConstants.SelectedCar]);
	}
	
	void FixedUpdate()
	{		
		Vector3 localVelocity = car[GameConstants.SelectedCar].InverseTransformDirection(car[GameConstants.SelectedCar].rigidbody.velocity);
		// Moving backward faster than 0.5 along the car's own z axis flips the wanted yaw by 180
		// while rotate is set. The camera then swings round to trail the direction of travel.
		if(localVelocity.z < -0.5f && rotate)
		{
			rotationVector.y = car[GameConstants.SelectedCar].eulerAngles.y + 180;
		}
		else
		{
			rotationVector.y = car[GameConstants.SelectedCar].eulerAngles.y;		
		}

		float speed = car[GameConstants.SelectedCar].rigidbody.velocity.magnitude;
		// The field of view grows linearly with speed and has no upper limit. With the defaults,
		// speed 20 gives 60 + 20 * 0.5 = 70.
		camera.fieldOfView = DefaultFOV + speed*zoomRacio;
	}
}
