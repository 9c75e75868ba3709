/*
 * An integer range the inspector can edit.
 */
using UnityEngine;

[System.Serializable]
public class IntRange
{
	public int m_Min; //Minimum value of the range
	public int m_Max; //Maximum value of the range
	
	//Calculate the new random number
	public int Random
	{
		get
		{
			// Max is exclusive, so a range of 2 to 5 yields 2, 3 or 4.
			return UnityEngine.Random.Range(m_Min, m_Max);
		}
	}
	
	//Init range	
	public IntRange(int min, int max)
	{
		m_Min = min;
		m_Max = max;
	}
}
