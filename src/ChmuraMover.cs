/*
 * Scrolls an object along local x at Speed units per second and wraps it around. The wrap bounds
 * scale with local z, so farther clouds travel wider: at z = 10, crossing 19 jumps to -18, and
 * crossing -19 jumps to 18.
 */
using UnityEngine;

public class ChmuraMover : MonoBehaviour {

	public float Speed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 lp = transform.localPosition;
		lp.x+= Speed * Time.smoothDeltaTime;
		transform.localPosition = lp;

		float o = transform.localPosition.z;

		if(transform.localPosition.x > 1.9f * o && Speed >0f)
		{
			lp = transform.localPosition;
			lp.x = -o * 1.8f;
			transform.localPosition = lp;
		}
		if(transform.localPosition.x < -1.9f * o && Speed <0f )
		{
			lp = transform.localPosition;
			lp.x = o * 1.8f;
			transform.localPosition = lp;
		}

	}
}
