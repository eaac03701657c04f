/*
 * Serializable wave settings pairing Kontener entries with probabilities and a shot count.
 */
using UnityEngine;

[System.Serializable]
public class sWave
{
	public Kontener[] BirdType;
	public float[] BirdProb;
	public int BirdsToShoot;
}
