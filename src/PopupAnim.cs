/*
 * Animates one-shot popups. Show snaps the object to a hidden position 30 units away in the
 * Kierunek direction and eases it in over 30 frames. It holds there for ExtraDelay frames, then
 * eases out to the opposite side and leaves on its own, without a Hide call.
 */
using UnityEngine;

public class PopupAnim : MonoBehaviour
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
	Vector3 hide_pos2;
	public eKierunek Kierunek;
	public int ExtraDelay;
	
	bool anim_on;
	Vector3 target_pos;
	int status=-1;
	float time=0f;
	float Len=30f;
	
	void Awake ()
	{
		orginal_pos=transform.localPosition;
		
		if(Kierunek==eKierunek.Down)
		{
			hide_pos=orginal_pos - Vector3.up * 30;
			// hide_pos2 mirrors hide_pos, so the popup exits on the far side.
			hide_pos2=orginal_pos + Vector3.up * 30;
		}
		if(Kierunek==eKierunek.Up)
		{
			hide_pos=orginal_pos + Vector3.up * 30;
			hide_pos2=orginal_pos - Vector3.up * 30;
		}
		if(Kierunek==eKierunek.Left)
		{
			hide_pos=orginal_pos - Vector3.right * 30;
			hide_pos2=orginal_pos + Vector3.right * 30;
		}
		if(Kierunek==eKierunek.Right)
		{
			hide_pos=orginal_pos + Vector3.right * 30;
			hide_pos2=orginal_pos - Vector3.right * 30;
		}
		
		transform.localPosition=hide_pos;
		
		anim_on=false;
	}
	
	public void Show()
	{
		anim_on=true;
		status=0;
		time=0f;
		transform.localPosition=hide_pos;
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
				
				time++;
				// time keeps rising through the hold, but wlot clamps it to Len, so the popup
				// stays at its scene position; e.g. an ExtraDelay of 20 holds it for about 20
				// extra frames.
				if(time > Len+ExtraDelay)
				{
					status=1;
					time=0f;
				}
			}else
			{
				Vector3 p=transform.localPosition;
				p.x=wylot(time, Len, orginal_pos.x, hide_pos2.x - orginal_pos.x);
				p.y=wylot(time, Len, orginal_pos.y, hide_pos2.y - orginal_pos.y);
				p.z=wylot(time, Len, orginal_pos.z, hide_pos2.z - orginal_pos.z);
				
				transform.localPosition=p;
	      		
				time++;
				if(time > Len)
				{
					anim_on=false;
				}
			}
		}
	}
	
	
	
	float wlot(float t, float d, float b, float c) {
		// The clamp lets time run past Len during the hold without overshooting.
		t=Mathf.Clamp(t, 0,Len);
		t /= d;
		float ts = t*t;
		float tc = ts*t;
		return b+c*(tc + -3f * ts + 3f*t);
	}
	
	float wylot(float t, float d, float b, float c) {
		t=Mathf.Clamp(t, 0,Len);
		t /= d;
		float ts = t*t;
		return b+c*(ts * t);
	}
}
