/*
 * A body falling into the trigger is parented here and sent PumpkinHit.
 */
using UnityEngine;

public class PunpkinHead : MonoBehaviour
{
	void OnTriggerEnter  (Collider other)
	{	
		if(other.rigidbody.velocity.y<0)
		{
			other.transform.parent = transform;
			other.SendMessage ("PumpkinHit",SendMessageOptions.DontRequireReceiver );
		}
	}	
}
