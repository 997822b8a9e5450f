/*
 * Drives one wheel of a car through its WheelCollider. Update turns the W and S keys, or the
 * IsRace and IsBrake flags, into the shared braked flag and the sign of acceleration, then places
 * and spins the visible wheel mesh. FixedUpdate uses the wheel type to apply motor torque and
 * steering, then brake, coasting drag and grip. Grip changes go into the copied curves
 * tempFwdFriction and tempSideFriction, which are written back to the collider at the end of each
 * FixedUpdate, so Start must run first to take those copies. Speed limits, torques and steering
 * angles come from the CarControlScript on the root object.
 */
using UnityEngine;


/**
Class: Wheel Script :- For Wheel Application Not Used In This Game For Testing Purpose
*/

//Class: WheelScript : Wheel Script Handler
[AddComponentMenu("CarPhys/Scripts/Wheel Script")]
public class WheelAndroidScript : MonoBehaviour
{
    public enum wheelTypes { Steer, SteerAndMotor, Motor, JustAWheel }
    public CarSteeringScript CarSteeringScriptObj;
    public wheelTypes typeOfWheel;
    public bool handBreakable;
    public bool invertSteer;    
    public Transform wheelTransform;

    float speedFactor;
    WheelCollider wheelCollider;
    CarControlScript carScript;              
	/// <summary>
	/// The sign picks the direction: 0.7 drives forward and -0.7 reverses. Update switches between
	/// them.
	/// </summary>
	public float acceleration = 0.7f;

	float mySidewayFriction;
	float myForwardFriction;

	float slipSidewayFriction;
	float slipForwardFriction;

	WheelFrictionCurve tempFwdFriction;
	WheelFrictionCurve tempSideFriction;

	[HideInInspector]
	public bool IsRace;
	[HideInInspector]
	public bool IsBrake;


	void Start()
    {
		IsRace = false;
		IsBrake = false;

        wheelCollider = this.gameObject.GetComponent<WheelCollider>();
		tempFwdFriction = wheelCollider.forwardFriction;
		tempSideFriction = wheelCollider.sidewaysFriction;
        carScript = transform.root.gameObject.GetComponent<CarControlScript>();
		SetValues();
    }


	void SetValues()
	{
		// These are the original stiffness values. HandBrake restores them when not braked, and
		// ReverseSlip restores them when moving forward. The slip values below replace them for
		// low grip.
		myForwardFriction = wheelCollider.forwardFriction.stiffness;
		mySidewayFriction = wheelCollider.sidewaysFriction.stiffness;

		slipForwardFriction = 0.05f;
		slipSidewayFriction = 0.085f;
	}

    void Update()
    {
		//If Brake Applied
		if (IsBrake) {
			carScript.braked = true;
			// Braking only holds above speed 30. Below that the brake turns into reverse, and
			// braked is cleared so TorqueControl applies negative torque.
			if (carScript.currentSpeed < 30){
				acceleration = -0.7f;
				carScript.braked = false;
			}
		}

		if (IsRace) {
			carScript.braked = false;
			acceleration = 0.7f;
		}

		//R
		if (Input.GetKeyDown(KeyCode.W)) {
			IsRace = true;
			carScript.braked = false;
			acceleration = 0.7f;
		}
		//L
		if (Input.GetKeyDown(KeyCode.S)) {
			IsBrake = true;
            carScript.braked = true;

			if (carScript.currentSpeed < 30){
				acceleration = -0.7f;
				carScript.braked = false;
			}
		}
		
		if (Input.GetKeyUp(KeyCode.W)) {
            IsRace = false;
        }
        if (Input.GetKeyUp(KeyCode.S)) {
            IsBrake = false;
        }
		//Assign Slip
        WheelPosition();
		ReverseSlip();
      

        // rpm/60 gives turns per second, and times 360 gives degrees. For example, 120 rpm at a
        // deltaTime of 0.02 turns the mesh 14.4 degrees.
        wheelTransform.Rotate((wheelCollider.rpm / 60) * 360 * Time.deltaTime, 0, 0);
        if (typeOfWheel == wheelTypes.Steer || typeOfWheel == wheelTypes.SteerAndMotor)
            wheelTransform.localEulerAngles = new Vector3(wheelTransform.localEulerAngles.x, wheelCollider.steerAngle - wheelTransform.localEulerAngles.z, wheelTransform.localEulerAngles.z);
    }

    void FixedUpdate()
    {
        if (typeOfWheel == wheelTypes.Motor || typeOfWheel == wheelTypes.SteerAndMotor)
            TorqueControl();

        if (typeOfWheel == wheelTypes.Steer || typeOfWheel == wheelTypes.SteerAndMotor)
            SteerControl();

        if (handBreakable)
            HandBrake();

		if (!carScript.braked)
		    Decellaration();

		// The friction curves are copies, so the slip and grip set on them are written back.
		wheelCollider.forwardFriction = tempFwdFriction;
		wheelCollider.sidewaysFriction = tempSideFriction;
    }

    void WheelPosition()
    {
        RaycastHit hit;
        Vector3 wheelPosition;

        //when the wheel is touching the ground
        if (Physics.Raycast(transform.position, -transform.up, out hit, wheelCollider.radius + wheelCollider.suspensionDistance))
        {
            // The ray reaches the fully extended wheel, radius plus suspensionDistance. On a hit
            // the centre sits one radius above the ground; otherwise the wheel hangs at full
            // suspension travel.
            wheelPosition = hit.point + transform.up * wheelCollider.radius;
        }
        //when the wheel is not touching the ground
        else
        {
            wheelPosition = transform.position - transform.up * wheelCollider.suspensionDistance;
        }

        wheelTransform.position = wheelPosition;
    }

    void Decellaration()
    {
		// When coasting with neither pedal, brakeTorque starting from zero alternates each physics
		// step between decellarationSpeed and zero, e.g. 10, 0, 10. Pressing either pedal sets it
		// to zero.
		if (!IsBrake && !IsRace) {
			if (wheelCollider.brakeTorque > 0)
				wheelCollider.brakeTorque = wheelCollider.brakeTorque - carScript.decellarationSpeed;
			else
				wheelCollider.brakeTorque = carScript.decellarationSpeed;
		} else {
			wheelCollider.brakeTorque = 0;
		}

    }

    void SteerControl()
    {
		// Mathf.Lerp clamps speedFactor to 0..1, so at or above lowestSteerAtSpeed the high-speed
		// angle is used. For example, angles 20 and 5, a limit of 50 and speed 25 give 12.5 before
		// scaling by the steering input.
		speedFactor = transform.parent.root.rigidbody.velocity.magnitude / carScript.lowestSteerAtSpeed;
        float steerAngle = Mathf.Lerp(carScript.lowSpeedSteerAngel, carScript.highSpeedSteerAngel, speedFactor);
        if (invertSteer){
            steerAngle *= -CarSteeringScriptObj.GetAngle();
        }
        else{
        	steerAngle *= CarSteeringScriptObj.GetAngle();
        }
		
        wheelCollider.steerAngle = steerAngle;
    }

    void TorqueControl()
    {
        // Outside the forward and reverse speed window, or while braked, torque is cut and
        // HandBrake runs, even for wheels whose handBreakable is false.
        if (carScript.currentSpeed < carScript.topSpeed && carScript.currentSpeed > -carScript.maxReverseSpeed && !carScript.braked)
        {
			wheelCollider.motorTorque = carScript.maxTorque *  acceleration;
        }
        else
        {
            wheelCollider.motorTorque = 0;
            HandBrake();
        }
    }

 	public void HandBrake()
    {
		Debug.Log ("hand Brake applied");
        //This is for reversing the direction no under stearing will make the wheel spinn
        if (carScript.braked)
        {
            // Above speed 1 rear grip drops to the slip values, and in reverse it is set to 1.
            // Between 0 and 1 it is left as it is.
            if (carScript.currentSpeed > 1)
            {
				SetRearSlip(slipForwardFriction, slipSidewayFriction);
            }
            else if (carScript.currentSpeed < 0)
            {
            	SetRearSlip(1, 1);
            }

			// While braked the sideways curve's peak is 300; when released, 10000.
			tempSideFriction.extremumValue = 300 ;
            wheelCollider.brakeTorque = carScript.maxBrakeTorque;
            wheelCollider.motorTorque = 0;
			

            //change the backLight material
            if (carScript.currentSpeed < 1 && carScript.currentSpeed > -1)
			{
				carScript.backLightObject.renderer.material = carScript.idleLightMaterial;
			}
			else
			{
				carScript.backLightObject.renderer.material = carScript.brakeLightMaterial;
			}
        }

        else
        {
			tempSideFriction.extremumValue = 10000;
            wheelCollider.brakeTorque = 0;
			SetRearSlip(myForwardFriction, mySidewayFriction);
        }
    }

	//Reverse Slip
	void ReverseSlip()
	{
		if (carScript.currentSpeed < 0)
		{
			SetFrontSlip(slipForwardFriction, slipSidewayFriction);
		}
		else
		{
    		SetFrontSlip(myForwardFriction, mySidewayFriction);
		}	
	}

	//Func to Set Rear Wheel Slips
    void SetRearSlip(float currentForwardFriction, float currentSidewayFriction) {

		// Only rear drive wheels take this, and a SteerAndMotor wheel only while not braked.
		if (typeOfWheel == wheelTypes.Motor || (typeOfWheel == wheelTypes.SteerAndMotor && !carScript.braked)) {
            tempFwdFriction.stiffness = currentForwardFriction;
		    tempSideFriction.stiffness = currentSidewayFriction;
        }
    }

	//Func to Set Front Wheel Slip
    void SetFrontSlip(float currentForwardFriction, float currentSidewayFriction) {
		
        // Only steering wheels take this, and a SteerAndMotor wheel only while not braked.
        if (typeOfWheel == wheelTypes.Steer || (typeOfWheel == wheelTypes.SteerAndMotor && !carScript.braked)) {

		    tempFwdFriction.stiffness = currentForwardFriction;
		    tempSideFriction.stiffness = currentSidewayFriction;
        }
    }

}//End Class WheelScript
