/*
 * Stores a month and day as obscured ints; Get_DateTime combines them with a year and throws for
 * days that do not exist.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class MonthDatePair {

	public ObscuredInt month;
	public ObscuredInt day;
	public MonthDatePair(int month, int day)
	{
		this.month = month;
		this.day = day;
	}

	public System.DateTime Get_DateTime(int year)
	{
		return new System.DateTime (year, month, day);
	}

}
