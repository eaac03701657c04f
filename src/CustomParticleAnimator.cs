/*
 * Sets each particle's rotation every frame from 50 angle slots, which particles use in turn
 * (particle i gets slot i mod 50). Each slot has about a 20% chance of a fixed random angle. Any
 * other slot sways by ±30 degrees with its own frequency of 4–9.
 */
using UnityEngine;

public class CustomParticleAnimator : MonoBehaviour {

	private ParticleEmitter emitter;
	private float[] Angles;
	private float[] Times;
	private int[] Losowe;
	// Use this for initialization
	void Start () {
		emitter = GetComponent<ParticleEmitter>();
		Angles = new float[50];
		Times = new float[50];
		Losowe = new int[50];
		for(int i = 0; i != Times.Length; i++)
		{
			Times[i] = 4.0f + Random.value*5.0f;
		}
		for(int i = 0; i != Losowe.Length; i++)
		{
			// A fixed angle that truncates to 0 makes that slot sway like the others.
			if(Random.value > 0.8f) Losowe[i] = (int)(Random.value * 360.0f);
			else Losowe[i] = 0;
		}
	}
	
	// Update is called once per frame
	void Update () {
		Particle[] particles = emitter.particles;
		float t = Time.time;
		for(int i = 0; i != Angles.Length; i++)
		{
			if(Losowe[i] == 0)
			{
				Angles[i] = Mathf.Sin(t*Times[i])*30f;
			}
			else
			{
				Angles[i] = Losowe[i];
			}
		}
		int n = 0;
		for(int i = 0; i != particles.Length; i++)
		{
			particles[i].rotation = Angles[n];
			n=(n+1) % Angles.Length;
		}
		// The edited copy must be assigned back for the emitter to use the new rotations.
		emitter.particles = particles;
	}
}
