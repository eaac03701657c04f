using UnityEngine;

[System.Serializable]
public class sWave
{
	/// <summary>
	/// BirdProb is read alongside BirdType, one entry per type; BirdsToShoot sets the wave's goal.
	/// </summary>
	public Kontener[] BirdType;
	public float[] BirdProb;
	public int BirdsToShoot;
}
