// Tests of the level start, driving and checkpoints, as the host builds CarScene.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DrivingTests
{
	/// <summary>Loads the level with the car and closes the instruction dialog.</summary>
	static GameRun Drive(int level, int car)
	{
		GameRun run = new GameRun();
		run.Load("CarScene", level, car);
		// Returns the run without disposing it. Callers own it and wrap it in using, so Dispose
		// also checks that no exception text was printed.
		run.Run("wait 2.2", "tap InstructionDialoge/CloseButton", "wait 1");
		return run;
	}

	static HudCameraScript Hud()
	{
		return GameRun.Script<HudCameraScript>();
	}

	/// <summary>The selected car's front left or rear left wheel collider.</summary>
	static WheelCollider Wheel(bool rear)
	{
		// The array is indexed by GameConstants.SelectedCar, which GameRun.Load set from the car
		// argument, so this is always the selected car's wheel.
		return (rear ? Hud().WheelAndroidScriptObj3 : Hud().WheelAndroidScriptObj1)[GameConstants.SelectedCar].GetComponent<WheelCollider>();
	}

	static string Timer()
	{
		// The timer label shows minutes and seconds, such as 3:00 or 2:59.
		return GameRun.Script<TimerScript>().timer.text;
	}

	[Fact]
	public void LevelStartShowsTheInstructionsAndCloseStartsTheTimer()
	{
		using (GameRun run = new GameRun())
		{
			// Level 1 with car 2. After 0.1 s the instruction text is already the level's and the
			// game is paused with the controls hidden.
			run.Load("CarScene", 1, 2);
			run.Run("wait 0.1");
			Assert.Equal(LevelDesignScript.GetLevelTextArray(1), GameRun.Find("InstructionDialoge/InstructionText").GetComponent<TextMesh>().text);
			Assert.False(Hud().OtherControls.activeSelf);
			Assert.True(GameConstants.IsGamePaused);
			// Counting the earlier 0.1 s, the close button is tapped 2.2 s in, as in Drive. The
			// dialog is gone after 0.6 s.
			run.Run("wait 2.1", "tap InstructionDialoge/CloseButton", "wait 0.6");
			Assert.True(Hud().OtherControls.activeSelf);
			Assert.False(GameConstants.IsGamePaused);
			Assert.Null(GameRun.Find("InstructionDialoge"));
			// Level 1 shows 3:00 one second after the close and 2:59 a second later.
			run.Run("wait 1");
			Assert.Equal("3:00", Timer());
			run.Run("wait 1");
			Assert.Equal("2:59", Timer());
		}
	}

	[Fact]
	public void RaceAndBrakeButtonsAndKeysDriveTheSelectedCarsWheels()
	{
		using (GameRun run = Drive(0, 1))
		{
			WheelCollider rear = Wheel(true);
			// Driving and reversing both use 70% of maxTorque. The asserts compare to 3 decimal
			// places.
			float torque = GameRun.Script<CarControlScript>().maxTorque * 0.7f;
			run.Run("press BrakeButton", "wait 0.1");
			// At rest, the brake button reverses the car instead of braking it.
			Assert.Equal(-torque, rear.motorTorque, 3);
			run.Run("release", "press RaceButton", "wait 0.1");
			Assert.Equal(torque, rear.motorTorque, 3);
			Assert.Equal(0, rear.brakeTorque);
			// A key works from the frame it goes down.
			run.Run("release", "keydown S");
			Assert.Equal(-torque, rear.motorTorque, 3);
			run.Run("keyup S", "keydown W");
			Assert.Equal(torque, rear.motorTorque, 3);
			// The front wheel gets no motor torque, so only the rear wheels drive.
			Assert.Equal(0, Wheel(false).motorTorque);
		}
	}

	[Fact]
	public void HandBrakeSlipsAndBrakesTheRearWheelsAndLightsTheBackLight()
	{
		using (GameRun run = Drive(0, 2))
		{
			CarControlScript car = GameRun.Script<CarControlScript>();
			// The hand brake is held while the car moves forward at 10 m/s.
			run.Run("velocity Car2 0 0 10", "press HandBrakeButton", "wait 0.1");
			WheelCollider rear = Wheel(true);
			// The hand brake lowers the rear wheels' forward and sideways grip to these stiffness
			// values.
			Assert.Equal(0.05f, rear.forwardFriction.stiffness);
			Assert.Equal(0.085f, rear.sidewaysFriction.stiffness);
			Assert.Equal(car.maxBrakeTorque, rear.brakeTorque);
			Assert.Equal(0, rear.motorTorque);
			// The back light's material is swapped for the brake light material itself, not a copy
			// of it.
			Assert.Same(car.brakeLightMaterial, car.backLightObject.GetComponent<Renderer>().material);
		}
	}

	[Fact]
	public void SteeringWheelSteersTheFrontWheelsTheCameraFollowsAndTheArrowPoints()
	{
		using (GameRun run = Drive(2, 2))
		{
			// A 100 pixel drag to the right. By the comment below this is a quarter turn: 20 × 90
			// / 500 = 3.6 degrees.
			run.Run("press 130 120", "drag 230 120", "wait 0.1");
			// A quarter turn of the 500 degree wheel times car 2's low speed steer angle, 20.
			Assert.Equal(20 * 90 / 500f, Wheel(false).steerAngle, 3);
			// A wheel set to invert steers the other way.
			Hud().WheelAndroidScriptObj1[2].invertSteer = true;
			// Setting invertSteer takes effect on the next step, so the angle becomes −3.6.
			run.Run("wait 0.1");
			Assert.Equal(-20 * 90 / 500f, Wheel(false).steerAngle, 3);
			// Finish reaches checkpoint k of level L at (1000·L, −1000, 100·k). This spot lies 50
			// off that line and short of z 100, so CheckPoint1 stays the arrow's target.
			run.Run("move Car2 2050 -1000 40", "wait 0.1");
			Transform car = GameRun.Find("Car2").transform;
			// After 0.1 s the camera is already within 8 units of the moved car.
			Assert.True(Vector3.Distance(car.position, GameRun.Find("Main Camera").transform.position) < 8);
			Transform arrow = GameRun.Find("Car2/Arrow").transform;
			Vector3 toTarget = (GameRun.Find("Level2/CheckPoint1").transform.position - arrow.position).normalized;
			// The arrow's forward axis must match the unit direction to the checkpoint within
			// 0.01.
			Assert.True(Vector3.Distance(arrow.rotation * Vector3.forward, toTarget) < 0.01f);
		}
	}

	[Fact]
	public void ReachingACheckpointActivatesTheNextTellsHowManyRemainAndLowersTheBarrier()
	{
		using (GameRun run = Drive(4, 0))
		{
			// z 100 reaches level 4's first checkpoint.
			run.Run("move Car0 4000 -1000 100", "wait 0.1");
			// GameObject.Find only finds active objects, so null means CheckPoint1 was deactivated
			// or destroyed.
			Assert.Null(GameRun.Find("Level4/CheckPoint1"));
			Assert.True(GameRun.Find("Level4/CheckPoint2").activeSelf);
			// The notification text ends with a space.
			Assert.Equal("2 CHECKPOINT REMAINING! ", GameRun.Find("NotificationDialoge/NotificationText").GetComponent<TextMesh>().text);
			Assert.Equal("CheckPoint 2/3", GameRun.Find("CheckPointText").GetComponent<TextMesh>().text);
			Assert.Same(GameRun.Find("Level4/CheckPoint2").transform, GameRun.Find("Car0/Arrow").GetComponent<ArrowScript>().Target);
			// The barrier belongs to the checkpoint that is now active, and it is still at rest.
			Animation barrier = GameRun.Find("Level4/CheckPoint2/Barrier").GetComponent<Animation>();
			Assert.False(barrier.isPlaying);
			// At z 180 the barrier animation starts forward, at speed 1.
			run.Run("move Car0 4000 -1000 180", "wait 0.1");
			Assert.True(barrier.isPlaying);
			Assert.Equal(1, barrier["BarrierAnim"].speed);
			// Backing to z 150 runs it in reverse from its end, at normalizedTime 1.
			run.Run("move Car0 4000 -1000 150", "wait 0.1");
			Assert.Equal(-1, barrier["BarrierAnim"].speed);
			Assert.Equal(1, barrier["BarrierAnim"].normalizedTime);
			// Coming forward again plays it forward once more.
			run.Run("move Car0 4000 -1000 180", "wait 0.1");
			Assert.Equal(1, barrier["BarrierAnim"].speed);
		}
	}

	[Fact]
	public void TimerShowsMinutesAndSecondsAndPauseKeepsTheTimeThatResumeGoesOnFrom()
	{
		using (GameRun run = Drive(0, 0))
		{
			TimerScript timer = GameRun.Script<TimerScript>();
			List<string> shown = new List<string>();
			// Time scale 20 speeds the countdown. The loop is capped at 200 steps of 0.02 s and
			// samples the label until 179 s or less are left.
			Time.timeScale = 20;
			for (int i = 0; i < 200 && timer.GetRemainingTime() > 179; i++)
			{
				run.Run("wait 0.02");
				shown.Add(Timer());
			}
			Assert.Contains("3:10", shown);
			Assert.Contains("3:05", shown);
			Assert.Equal("3:00", Timer());
			// While paused, a full second leaves both the label and the remaining time unchanged.
			timer.PauseTimer();
			run.Run("wait 1");
			Assert.Equal("3:00", Timer());
			Assert.Equal(179, timer.GetRemainingTime());
			// The scale goes back to 1 before resuming, so the next one-second wait moves the
			// label by exactly one second.
			Time.timeScale = 1;
			timer.ResumeTimer();
			run.Run("wait 1");
			Assert.Equal("2:59", Timer());
			// Started again after a stop, the time is no longer over.
			timer.StopTimer();
			// StartTimer after StopTimer clears the time-over flag and starts again from level 0's
			// full 4:00.
			timer.StartTimer();
			run.Run("wait 1");
			Assert.False(timer.GetIsTimeOver());
			Assert.Equal("4:00", Timer());
		}
	}

	[Fact]
	public void BrakeAtOrAbove30BrakesAndBelow30Reverses()
	{
		using (GameRun run = Drive(0, 0))
		{
			CarControlScript car = GameRun.Script<CarControlScript>();
			WheelCollider rear = Wheel(true);
			// 8.4 m/s is 30.24 km/h, 8.2 m/s 29.52.
			run.Run("velocity Car0 0 0 8.4", "press BrakeButton", "wait 0.1");
			// At 30.24 km/h the brake button brakes: no motor torque and full maxBrakeTorque on
			// the rear wheels.
			Assert.True(car.braked);
			Assert.Equal(0, rear.motorTorque);
			Assert.Equal(car.maxBrakeTorque, rear.brakeTorque);
			// With the button still held, dropping to 29.52 km/h switches to reverse at 70% of
			// maxTorque.
			run.Run("velocity Car0 0 0 8.2", "wait 0.1");
			Assert.False(car.braked);
			Assert.Equal(car.maxTorque * -0.7f, rear.motorTorque, 3);
		}
	}

	[Fact]
	public void TorqueIsCutAtTheSelectedCarsTopSpeed()
	{
		using (GameRun run = Drive(0, 1))
		{
			WheelCollider rear = Wheel(true);
			// Car 1's top speed is 150 km/h: 41.7 m/s is 150.12, 41.6 m/s 149.76.
			run.Run("press RaceButton", "velocity Car1 0 0 41.7", "wait 0.04");
			Assert.Equal(0, rear.motorTorque);
			// The cut does not latch. Just under top speed, the 70% drive torque returns on the
			// next check.
			run.Run("velocity Car1 0 0 41.6", "wait 0.04");
			Assert.Equal(GameRun.Script<CarControlScript>().maxTorque * 0.7f, rear.motorTorque, 3);
		}
	}

	[Fact]
	public void SteeringWheelHoldsItsAngleAndReturnsToCentreOnceReleased()
	{
		using (GameRun run = Drive(0, 0))
		{
			// Car 0 turned a quarter for 0.5 s gives 25 × 90 / 500 = 4.5 degrees, so its low speed
			// steer angle is 25.
			run.Run("press 130 120", "drag 230 120", "wait 0.5");
			float held = Wheel(false).steerAngle;
			Assert.Equal(25 * 90 / 500f, held, 3);
			run.Run("release", "wait 0.2");
			// 0.2 s after release the wheel is partway back, not snapped to centre.
			Assert.InRange(Wheel(false).steerAngle, 1, held - 1);
			run.Run("wait 0.3");
			// By 0.5 s after release the wheel is fully centred.
			Assert.Equal(0, Wheel(false).steerAngle);
			// From a left turn too.
			run.Run("press 130 120", "drag 30 120", "release", "wait 0.5");
			Assert.Equal(0, Wheel(false).steerAngle);
		}
	}

	[Fact]
	public void OnlyAColliderWhoseRootIsThePlayerTriggersACheckpoint()
	{
		using (GameRun run = Drive(0, 0))
		{
			// A collider tagged Player under a root that is not.
			GameObject stone = new GameObject("Stone");
			stone.tag = "Player";
			// The stub's parent setter keeps the stone's world position. Moving Rock later carries
			// the stone with it.
			stone.transform.parent = new GameObject("Rock").transform;
			stone.AddComponent<BoxCollider>();
			// This moves the stone onto level 0's first checkpoint, and the checkpoint must stay
			// active.
			run.Run("move Rock 0 -1000 100", "wait 0.1");
			Assert.True(GameRun.Find("Level0/CheckPoint1").activeSelf);
			run.Run("move Car0 0 -1000 100", "wait 0.1");
			Assert.Null(GameRun.Find("Level0/CheckPoint1"));
		}
	}

	[Fact]
	public void CarSpeedIsNegativeInReverseAndTheHandBrakeLetsGoOnRelease()
	{
		using (GameRun run = Drive(0, 0))
		{
			CarControlScript car = GameRun.Script<CarControlScript>();
			run.Run("velocity Car0 0 0 -5", "wait 0.04");
			// −5 m/s × 3.6 = −18 km/h, so the speed keeps its sign in reverse.
			Assert.Equal(-18, car.currentSpeed, 3);
			// Reversing makes the front wheels slip.
			Assert.Equal(0.05f, Wheel(false).forwardFriction.stiffness);
			// Holding the hand brake sets braked and removes the rear motor torque.
			run.Run("press HandBrakeButton", "wait 0.04");
			Assert.True(car.braked);
			Assert.Equal(0, Wheel(true).motorTorque);
			run.Run("release", "wait 0.04");
			Assert.False(car.braked);
			// On release, the rear wheels drive at 70% of maxTorque again, even though no race
			// button is held.
			Assert.Equal(car.maxTorque * 0.7f, Wheel(true).motorTorque, 3);
		}
	}
}
