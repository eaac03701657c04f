/*
 * Prints a message when mouse-axis movement begins and another when it stops, tracking the change
 * with a flag. Each GUI pass also draws labels with the current touch and mouse input values.
 */
using UnityEngine;

public class touch : MonoBehaviour
{
	void Start () {
	
	}
	
	/// <summary>
	/// True while the last frame had nonzero mouse delta, so each message prints only once per
	/// start or stop.
	/// </summary>
	bool moving = false;
	
	void Update () {
		if(new Vector2(Input.GetAxis("Mouse X"),Input.GetAxis("Mouse Y")).magnitude > 0)
		{
			if(!moving)
			{
				print ("key down");
				moving = true;
			}
		}
		else
		{
			if(moving)
			{
				print ("key up");
			}
			moving = false;
		}
	}
    void OnGUI()
    {
        GUI.Label(new Rect(10, 10, 500, 20), "Input.touches.Length = " + Input.touches.Length);
        GUI.Label(new Rect(10, 35, 500, 20), "Input.touchCount = " + Input.touchCount);
        GUI.Label(new Rect(10, 60, 500, 20), "Input.multiTouchEnabled = " + Input.multiTouchEnabled);
        GUI.Label(new Rect(10, 85, 500, 20), "Input.mousePosition = " + Input.mousePosition);
        GUI.Label(new Rect(10, 110, 500, 20), "Input.GetAxis(Vertical) = " + Input.GetAxis("Mouse X"));
        GUI.Label(new Rect(10, 135, 500, 20), "Input.GetAxis(Horizontal) = " + Input.GetAxis("Mouse Y"));
        GUI.Label(new Rect(10, 160, 500, 20), "Input.GetMouseButton(0) = " + Input.GetMouseButton(0));
    }
}
