/*
 * Runs the intro screen. A full-screen fader starts opaque and eases to clear while the jingle
 * volume rises inversely. The intro ends on Escape, on a click after 2 s, or automatically after
 * 30 s, and the tap prompt appears after 14 s. Ending fades back to opaque, shows Loading, and
 * loads the "Bird Game" level 2 s later.
 */
using UnityEngine;

public class Intro : MonoBehaviour {

	private float fader;
	private float fader_target;
	public Renderer Fader;
	public Renderer Loading;
	public GameObject TapToBegin;
	public GameObject Dzingiel;
	private bool end; 
	// Use this for initialization
	void Awake () {
		fader = 1.0f;
		fader_target = 1.0f;
		Color kolor = Fader.material.GetColor("_Color");
		kolor.a = fader;
		Fader.material.SetColor("_Color", kolor);
		kolor = Loading.material.GetColor("_Color");
		kolor.a = 0;
		Loading.material.SetColor("_Color", kolor);
		Loading.renderer.enabled = false;
	}

	void Start () {
		// Setting the target here, not in Awake, makes the first rendered frame fully opaque.
		fader_target = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			EndIntro();
		}

		// Moves 7% of the remaining gap per frame, so the fade approaches its end without quite
		// reaching it.
		fader = Mathf.Lerp(fader, fader_target, 0.07f);
		Dzingiel.audio.volume = 1.0f - fader;
		Color kolor = Fader.material.GetColor("_Color");
		kolor.a = fader;
		Fader.material.SetColor("_Color", kolor);
		// The loading label follows the fader only while fading back out after EndIntro.
		if(fader_target > 0)
		{
			kolor = Loading.material.GetColor("_Color");
			kolor.a = fader;
			Loading.material.SetColor("_Color", kolor);
		}
		if(!end)
		{
			if(Input.GetMouseButtonUp(0) && Time.timeSinceLevelLoad > 2 && !end)
			{
				EndIntro();
			}
			
			if(!TapToBegin.active &&  Time.timeSinceLevelLoad > 14f)
			{
				TapToBegin.SetActiveRecursively(true);
			}
			
			if(Time.timeSinceLevelLoad > 30f && !end)
			{
				EndIntro();
			}
		}
	}

	/// <summary>
	/// Setting end stops the click and timeout checks from scheduling the level load again.
	/// </summary>
	public void EndIntro()
	{
		fader_target = 1.0f;
		Loading.renderer.enabled = true;
		Invoke("_EndIntro", 2.0f);
		end = true;
	}

	private void _EndIntro()
	{
		Application.LoadLevel("Bird Game");
	}
}
