/*
 * Slides a panel between its scene position and a hidden position 30 units away in the Kierunek
 * direction, in response to Show and Hide. Movement is counted in frames, not seconds.
 */
using UnityEngine;

public class MenuAnim : MonoBehaviour
{
	public enum eKierunek
	{
		Up,
		Down,
		Left,
		Right
	};
	
	Vector3 orginal_pos;
	Vector3 hide_pos;
	public eKierunek Kierunek;
	
	bool anim_on;
	Vector3 target_pos;
	int status=-1;
	float time=0f;
	float Len=10f;
	
	void Awake ()
	{
		orginal_pos=transform.localPosition;
		
		if(Kierunek==eKierunek.Down)
			hide_pos=orginal_pos - Vector3.up * 30;
		if(Kierunek==eKierunek.Up)
			hide_pos=orginal_pos + Vector3.up * 30;
		
		if(Kierunek==eKierunek.Left)
			hide_pos=orginal_pos - Vector3.right * 30;
		if(Kierunek==eKierunek.Right)
			hide_pos=orginal_pos + Vector3.right * 30;
		
		// Panels start hidden. Show snaps back here before easing in, while Hide always eases out
		// from the scene position.
		transform.localPosition=hide_pos;
		
		anim_on=false;
	}
	
	public void Show()
	{
		transform.localPosition=hide_pos;
		
		target_pos=orginal_pos;
		anim_on=true;
		status=0;
		time=0f;
	}
	
	public void Hide()
	{
		target_pos=hide_pos;
		anim_on=true;
		status=1;
		time=0f;
	}
	
	void Update ()
	{
		if(anim_on)
		{
			if(status==0)
			{
				Vector3 p=transform.localPosition;
				
				p.x=wlot(time, Len, hide_pos.x, orginal_pos.x - hide_pos.x);
				p.y=wlot(time, Len, hide_pos.y, orginal_pos.y - hide_pos.y);
				p.z=wlot(time, Len, hide_pos.z, orginal_pos.z - hide_pos.z);
				
				transform.localPosition=p;
				
				// Frame counter; with Len 10, each slide takes 11 frames.
				time++;
				if(time > Len)
				{
					anim_on=false;
				}
			}else
			{
				Vector3 p=transform.localPosition;
				
				p.x=wylot(time, Len, orginal_pos.x, hide_pos.x - orginal_pos.x);
				p.y=wylot(time, Len, orginal_pos.y, hide_pos.y - orginal_pos.y);
				p.z=wylot(time, Len, orginal_pos.z, hide_pos.z - orginal_pos.z);
				
				transform.localPosition=p;
	      		
				time++;
				if(time > Len)
				{
					anim_on=false;
				}
			}
		}
	}
	
	/// <summary>
	/// Cubic ease-out, 1-(1-t)^3: at half time it has covered 0.875 of the distance.
	/// </summary>
	float wlot(float t, float d, float b, float c) {
		t /= d;
		float ts = t*t;
		float tc = ts*t;
		return b+c*(tc + -3f * ts + 3f*t);
	}
	
	/// <summary>
	/// Cubic ease-in: at half time it has covered only 0.125 of the distance.
	/// </summary>
	float wylot(float t, float d, float b, float c) {
		t /= d;
		float ts = t*t;
		return b+c*(ts * t);
	}
}
