/*
 * Applies Pos and Scale once on wake when the screen height-to-width ratio, rounded to two places,
 * is within 0.02 of 0.67.
 */
using UnityEngine;

public class MenuCompensation : MonoBehaviour
{
	public Vector3 Pos;
	public Vector3 Scale;

	void Awake()
	{
		float f = (float)Screen.height / Screen.width;
	
		f = (float)System.Math.Round(f,2);
		
		if(Mathf.Abs(f-0.67f)<0.02f)
		{
			transform.localPosition = Pos;
			transform.localScale = Scale;
		}
	}
	
}
