/*
 * An on-screen steering wheel drawn with OnGUI and turned by touch. A touch that begins inside
 * wheelPosition grabs the wheel and records its fingerId. While held, each frame adds the change
 * in the touch's angle around the wheel center, clamped to plus or minus maximumAngle. When
 * released, the wheel returns toward zero at wheelFreeSpeed degrees per second. GetAngle exposes
 * wheelAngle divided by maximumAngle, which ranges from -1 to 1.
 */
using System;
using UnityEngine;

public class CarSteeringScript : MonoBehaviour
{
	private float wheelAngle;
	private bool wheelBeingHeld;

	public Rect wheelPosition;
	private Vector2 wheelCenter;
	public float maximumAngle = 500;
	public float wheelSize = 115;
	public Vector2 deltaPivot = Vector2.zero;
	public float wheelFreeSpeed = 200;
	public Texture2D wheelTexture;
	private float wheelTempAngle;
	
	#region nodrift
	private int touchId = -1;
	private Vector2 touchPosition;
	#endregion
	
	private void Start()
	{
		// Screen.width / 100 is integer division before the result becomes a float. A width of
		// 1280 gives 12 * 25 = 300, not 320.
		wheelSize = Screen.width / 100 * 25;
		wheelBeingHeld = false;
		wheelPosition = new Rect(30, Screen.height - wheelSize - ((Screen.height / 100) * 5), wheelSize, wheelSize);
		// wheelPosition uses GUI coordinates with y pointing down, but wheelCenter is flipped to
		// input coordinates with y pointing up, so it can be compared directly with
		// touch.position.
		wheelCenter = new Vector2(wheelPosition.x + (wheelPosition.width * 0.5f), Screen.height - wheelPosition.y - (wheelPosition.height * 0.5f));
		wheelAngle = 0;
	}
	
	public float GetAngle()
	{
		return wheelAngle / maximumAngle;
	}

	private void OnGUI()
	{
		Matrix4x4 matrix = GUI.matrix;
		// The GUI matrix is saved and restored around the draw, so only the wheel texture is
		// rotated.
		GUIUtility.RotateAroundPivot(wheelAngle, wheelPosition.center + deltaPivot);
		GUI.DrawTexture(wheelPosition, wheelTexture);
		GUI.matrix = matrix;
	}

	#region nodrift
	private void Update()
	{
		if (wheelBeingHeld)
		{
			// Find the correct touch
			foreach (Touch touch in Input.touches)
			{
				if (touch.fingerId == touchId)
				{
					touchPosition = touch.position;
					if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
					{
						wheelBeingHeld = false;
					}
				}
			}
			
			// Vector2.Angle is unsigned (0 to 180 from straight up), so the side of the center the
			// touch is on decides the sign of the change.
			float tempAngle = Vector2.Angle(Vector2.up, touchPosition - wheelCenter);
			// Touches within 20 pixels of the center are ignored, because the angle swings wildly
			// near the pivot. wheelTempAngle is still updated below.
			if(Vector2.Distance(touchPosition, wheelCenter) > 20)
			{
				if (touchPosition.x > wheelCenter.x)
				{
					wheelAngle += tempAngle - wheelTempAngle;
				}
				else
				{
					wheelAngle += -(tempAngle - wheelTempAngle);
				}
			}
			
			if (wheelAngle > maximumAngle)
			{
				wheelAngle = maximumAngle;
			}
			else if (wheelAngle < -maximumAngle)
			{
				wheelAngle = -maximumAngle;
			}
			wheelTempAngle = tempAngle;
		}
		else
		{
			foreach (Touch touch in Input.touches)
			{
				if (touch.phase == TouchPhase.Began)
				{
					// The touch y is flipped into GUI space before testing it against
					// wheelPosition.
					if (wheelPosition.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y)))
					{
						wheelBeingHeld = true;
						wheelTempAngle = Vector2.Angle(Vector2.up, touch.position - wheelCenter);
						touchId = touch.fingerId;
					}
				}
			}
			
			
			if (!Mathf.Approximately(0, wheelAngle))
			{
				float angleMove = wheelFreeSpeed * Time.deltaTime;
				// Once the remaining angle is smaller than one frame's step, the wheel snaps to
				// exactly 0 instead of overshooting.
				if (Mathf.Abs(angleMove) > Mathf.Abs(wheelAngle))
				{
					wheelAngle = 0;
				}
				else if (wheelAngle > 0)
				{
					wheelAngle -= angleMove;
				}
				else
				{
					wheelAngle += angleMove;
				}
			}
		}
	}
	#endregion
}
