using UnityEngine;

public class ArrowStab : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Removes this object as soon as its sound is not playing, including if it never started.
		if (!audio.isPlaying)
		{
			Destroy(gameObject);
		}
	}
}
