/*
 * Scales the emitter's minimum and maximum emission once by ProcentOrginalu percent, so 50 halves
 * both.
 */
using UnityEngine;

public class ParticleDeatilsLevel : MonoBehaviour {
	
	public float ProcentOrginalu = 100.0f;
	
	void Start () {
		
		particleEmitter.minEmission*=ProcentOrginalu/100.0f;
		particleEmitter.maxEmission*=ProcentOrginalu/100.0f;
	}
	
}
