using UnityEngine;

/// <summary>
/// The car's own control values on its root: the wheels (WheelAndroidScript) read the tuning and
/// the speed from here and set braked; the HUD calls HandBrake when the level ends.
/// </summary>
public class CarControlScript : MonoBehaviour
{
	public float maxTorque = 50;
	public float maxBrakeTorque = 100;
	public float decellarationSpeed = 10;
	public float maxReverseSpeed = 30;
	public float lowestSteerAtSpeed = 50;
	public float highSpeedSteerAngel = 1;
	public GameObject backLightObject;
	public Material idleLightMaterial;
	public Material brakeLightMaterial;

	[HideInInspector]
	public float topSpeed;
	[HideInInspector]
	public float lowSpeedSteerAngel;
	[HideInInspector]
	public float currentSpeed;
	[HideInInspector]
	public bool braked;

	bool isHandBrake;

	void Start ()
	{
		// Per-car values, so LevelDesignScript.InitializeArray must have run (level selection does it).
		topSpeed = LevelDesignScript.GetTopSpeed(GameConstants.SelectedCar);
		lowSpeedSteerAngel = LevelDesignScript.GetSteerAngle(GameConstants.SelectedCar);
	}

	void FixedUpdate ()
	{
		// Forward speed in the car's own frame, m/s times 3.6 for km/h; negative when reversing.
		currentSpeed = transform.InverseTransformDirection(rigidbody.velocity).z * 3.6f;

		// The hand brake holds braked while it is applied and lets it go once, on release.
		if (GameConstants.IsCarBrakeApplying)
		{
			HandBrake();
		}
		else if (isHandBrake)
		{
			isHandBrake = false;
			braked = false;
		}
	}

	public void HandBrake ()
	{
		isHandBrake = true;
		braked = true;
	}
}
