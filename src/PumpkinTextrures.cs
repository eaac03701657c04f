/*
 * Each frame reads the current objective and clamps it to the Fazy index range. When that changes,
 * it puts the matching Fazy and FazySwiatlo textures on the first two materials of every renderer
 * in Elementy.
 */
using UnityEngine;

public class PumpkinTextrures : MonoBehaviour
{
	public Texture2D [] Fazy;
	public Texture2D [] FazySwiatlo;
	public Renderer [] Elementy;
	int phase_set;

	void Start ()
	{	
	}
	
	int phase;
	void Update()
	{
		phase = TheGame.instance.objective;
		
		phase = Mathf.Clamp ( phase, 0, Fazy.Length-1 );
		
		if(phase!=phase_set)
		{
			phase_set = phase;
			for(int a=0;a!=Elementy.Length;a++)
			{
				Elementy[a].materials[0].SetTexture ( "_MainTex",Fazy[phase_set] );
				Elementy[a].materials[1].SetTexture ( "_MainTex",FazySwiatlo[phase_set] );
			}
		}
	}
}
