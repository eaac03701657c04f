/*
 * Mirrors the game's fever counter each frame. When the counter changes, it picks the rope texture
 * by counter, and at counter 8 it switches the pumpkin texture and hides the fire. The fire's
 * local position eases toward the FireOffsets entry for the current counter.
 */
using UnityEngine;

public class RageBar : MonoBehaviour
{
	public GameObject Rope;
	public GameObject Fire;
	public GameObject Pumpkin;
	public Texture2D [] RopeTextures;
	public Texture2D [] PumpkinTextures;
	
	public Vector3 [] FireOffsets;
	
	public int sett;

	int set_rope;
	
	Vector3 fire_pos;
	Vector3 fire_offset;
	void Start ()
	{
		fire_pos = Fire.transform.localPosition;
		
		fire_offset = FireOffsets[0];
	}

	void Update ()
	{
		if(set_rope!=TheGame.instance.fever_counter)
		{
			set_rope = TheGame.instance.fever_counter;
			
			set_rope = Mathf.Clamp (set_rope,0,RopeTextures.Length-1);
			
			if(set_rope != 8)
			{
				Pumpkin.renderer.material.SetTexture ( "_MainTex",PumpkinTextures[0] );
				
				Fire.SetActiveRecursively(true);
			}
			else
			{
				Pumpkin.renderer.material.SetTexture ( "_MainTex",PumpkinTextures[1] );
				
				Fire.SetActiveRecursively(false);
			}
			
			Rope.renderer.material.SetTexture ( "_MainTex",RopeTextures[Mathf.Clamp(set_rope,0,RopeTextures.Length-1) ] );
		}
		
		// Moves 20 percent of the remaining distance per frame, so easing from offset 0 toward 10
		// gives 2, then 3.6, slowing near the target.
		fire_offset = Vector3.Lerp( fire_offset,FireOffsets[set_rope],0.2f );
		
		Fire.transform.localPosition = fire_pos+fire_offset;
	}
}
