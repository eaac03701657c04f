/*
 * At start, replaces the local x scale with the Android field and keeps y and z.
 */
using UnityEngine;

public class SkalaDekoracji : MonoBehaviour {
	
	public float iOs = 1.0f;
	public float Android = 1.11f;
	
	void Start ()
	{
		Vector3 v = transform.localScale; 
		v.x = Android;
		transform.localScale = v;
	}
	
}
