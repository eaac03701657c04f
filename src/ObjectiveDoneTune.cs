/*
 * Plays its audio at full volume. After a StopIt message it fades by 0.025 each frame and destroys
 * its object once the volume drops to 0.01.
 */
using UnityEngine;

public class ObjectiveDoneTune : MonoBehaviour
{
	bool fade;

	void Start ()
	{
		audio.volume = 1.0f;
		audio.Play ();
		fade = false;
	}
	
	void Update ()
	{
		if(fade)
		{
			audio.volume-=0.025f;
			if(audio.volume<=0.01f)
			{
				Destroy ( gameObject );
			}
		}
	}
	
	void StopIt ()
	{
		fade = true;
	}
}
