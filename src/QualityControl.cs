/*
 * Holds camera references and field-of-view settings; Awake and Update do nothing.
 */
using UnityEngine;

public class QualityControl : MonoBehaviour
{
	public float iPhoneGUICameraFov;
	
	public Camera GameCamera;
	public Camera GUICamera;
	public float iPhoneCameraFov = 57.0f; 
	
	void Awake ()
	{
	}

	void Update ()
	{
	}
}
