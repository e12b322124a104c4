/*
 * Serializable pairing of a difficulty number with a dimensional condition checker.
 */
using UnityEngine;

[System.Serializable]
public class Dimension_Difficulty_Unlock_Pair
{
    public int difficulty;
    public DimensionalConditionChecker conditionChecker;
}
