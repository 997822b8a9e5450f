/*
 * Serializable so Unity can store and edit its gear ratio array.
 */
using System;

[Serializable]

public class JaggedArrayScript
	
{
		public int[] GearsRatio;
}
