/*
 * Each frame recolors the mesh vertices as a vertical gradient. Row j of h gets a height value,
 * finds the Wagi interval that holds it, blends the two neighbouring Kolory, and writes that color
 * at 80 percent to all w vertices of the row. The inspector colors and weights are copied into
 * arrays every frame, so edits show at once.
 */
using UnityEngine;

public class SkyGradient : MonoBehaviour
{
	public int w = 11;
	public int h = 11;
	
	public Color Kolor0;
	public Color Kolor1;
	public Color Kolor2;
	public Color Kolor3;

	public float Waga0;
	public float Waga1;
	public float Waga2;
	public float Waga3;
	
	Color [] Kolory;
	float [] Wagi;
	
	MeshFilter mesh_filter;
	void Start ()
	{
		mesh_filter = GetComponent<MeshFilter>();
		
		mesh_filter.sharedMesh.colors = new Color[mesh_filter.sharedMesh.vertexCount];
		
		Kolory = new Color[4];
		Wagi = new float[4];
	}
	
	void Update ()
	{
		Color[] colors = mesh_filter.sharedMesh.colors;
		int ind = 0;
		
		Kolory[0] = Kolor0;	Kolory[1] = Kolor1;	Kolory[2] = Kolor2;	Kolory[3] = Kolor3;
		Wagi[0] = Waga0;	Wagi[1] = Waga1;	Wagi[2] = Waga2;	Wagi[3] = Waga3;
		
		float noise = 0.0f;
		
		if(colors!=null)
		{	if(colors.Length>0)
			{
				for(int j = 0; j!= h; j++)
				{
					// With h at 11, row 0 gets 0.99 and row 10 gets about 0.08.
					noise = 0.99f - (float)j/h;
					
					int t0 = 0;

					// Comparisons are strict, so a value on a boundary or outside every interval
					// keeps t0 at 0 and blends the first pair.
					for(int i=0;i!=Kolory.Length-1;i++)
					{
						if(noise>Wagi[i] && noise<Wagi[i+1])
						{
							t0 = i;
						}
					}

					float f = (noise- Wagi[t0])/(Wagi[t0+1] - Wagi[t0]);
					
					Color t = Color.Lerp(Kolory[t0],Kolory[t0+1],f);
					
					for(int i = 0; i!= w; i++)
					{
						colors[ind] = t*0.8f;
						ind++;
						ind = Mathf.Clamp(ind,0,colors.Length-1);
					}
				}
			}
			
			mesh_filter.sharedMesh.colors = new Color[mesh_filter.sharedMesh.vertexCount];
		}
		
		mesh_filter.sharedMesh.colors = colors;
	}
}
