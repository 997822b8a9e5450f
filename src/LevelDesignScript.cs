/// <summary>
/// Static lookup tables for levels and cars, filled by InitializeArray and read through index-based
/// getters. InitializeArray must run before any getter. Until then the level texts and level and
/// gear arrays are null, and the speed and steering tables are unset, so GetTopSpeed and
/// GetSteerAngle would throw.
/// </summary>
public static class LevelDesignScript
{
	static float[] lowSpeedSteerAngel;
	static float[] topSpeed;

	/// <summary>
	/// Ten levels, indexes 0 to 9, each holding one number.
	/// </summary>
	static int[][] LevelArray = new int[10][];
	static string[] LevelTextArray = new string[10];
	/// <summary>
	/// One gear table per car, indexes 0 to 2, matching the three entries of the speed and steering
	/// tables.
	/// </summary>
	static int[][] GearsArray = new int[3][];
	
	public static  void InitializeArray ()
			
		{
		GearsArray[0] = new int[] { 20,40,70,100};	
		GearsArray[1] = new int[] { 20,40,70,100,120 };
		GearsArray[2] = new int[] { 20,50,80,110};
	
		lowSpeedSteerAngel = new float[]{25.0f, 20.0f, 20.0f};
		topSpeed = new float[]{125.0f, 150.0f, 135.0f};

	// The values match the minutes in the texts below at 60 per minute, e.g. 240 for level 0's 4
	// minutes and 180 for level 1's 3 minutes.
	LevelArray[0] = new int []{240};
	LevelArray[1] = new int []{180};
	LevelArray[2] = new int []{240};		
	LevelArray[3] = new int []{180};
	LevelArray[4] = new int []{300};				
	LevelArray[5] = new int []{240};
	LevelArray[6] = new int []{300};
	LevelArray[7] = new int []{300};
	LevelArray[8] = new int []{300};
	LevelArray[9] = new int []{240};	

	LevelTextArray[0] = "Reach at One Checkpoint in 4 minutes to \ncomplete this mission.";
	LevelTextArray[1] = "Reach at One Checkpoint (Long Distance) in \n3 minutes to complete this mission.";
	LevelTextArray[2] = "Reach at Two Checkpoint (Long Distance) in \n4 minutes to complete this mission.";
	LevelTextArray[3] = "Reach at Two Checkpoints in 3 minutes to \ncomplete this mission (Both at \nlonger distance).";
	LevelTextArray[4] = "Reach at Three Checkpoints in 5 minutes to \ncomplete this mission. (One is at \nshorter distance and Two at longer \ndistance).";
	LevelTextArray[5] = "Reach at Three Checkpoints in 4 minutes to \ncomplete this mission. (Two is at \nshorter distance and one at longer \ndistance).";
	LevelTextArray[6] = "Reach at Three Checkpoints in 5 minutes to \ncomplete this mission. (May Occur on \nOpposite Directions)";
	LevelTextArray[7] = "Reach at Four Checkpoints in 5 minutes to \ncomplete this mission. (May Occur on \nOpposite Directions)";
	LevelTextArray[8] = "Reach at Four Checkpoints in 5 minutes to \ncomplete this mission. (May Occur on \nOpposite Directions)";
	LevelTextArray[9] = "Reach at Five Checkpoints in 4 minutes to \ncomplete this mission. (May Occur on \nOpposite Directions).";
	}
	public static int[] GetLevelArray(int LevelIndex)
	{
		return LevelArray[LevelIndex];
	}
	/// <summary>
	/// Each level array has only ElementIndex 0.
	/// </summary>
	public static int GetLevelArraySingleElement(int LevelIndex, int ElementIndex)
	{		
		return LevelArray[LevelIndex][ElementIndex];
	}
	public static string GetLevelTextArray(int LevelIndex)
	{		
		return LevelTextArray[LevelIndex];
	}
	public static int[] GetGearsArray(int CarIndex)
	{
		return GearsArray[CarIndex];
	}
	
	public static float GetTopSpeed(int CarIndex)
	{
		return topSpeed[CarIndex];
	}
	/// <summary>
	/// Returns the car's low-speed steering angle, between 20 and 25 in the table.
	/// </summary>
	public static float GetSteerAngle(int CarIndex)
	{
		return lowSpeedSteerAngel[CarIndex];
	}
	
	
}
