/*
 * Serializable settings with three objective texts, UplywCzasu and a score multiplier.
 */
using UnityEngine;

[System.Serializable]
public class sObjective
{
	public string  Objective1;
	public string	Objective2;
	public string	Objective3;
	public float UplywCzasu = 0.01f;
	public int ScoreMultiplier = 1;
}
