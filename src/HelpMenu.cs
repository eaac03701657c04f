/*
 * Shows one help texture at a time on a panel and pages through them.
 */
using UnityEngine;

public class HelpMenu : MonoBehaviour
{
	public GameObject HelpPanel;
	public Texture2D [] Helpy;
	
	int page=0;
	
	void Start ()
	{
	}
	
	public void Open()
	{
		page=0;
		HelpPanel.renderer.material.SetTexture ("_MainTex", Helpy[page]);
	}
	
	public void NextPage()
	{
		page++;
		// Clamped to the last page, e.g. with 3 textures NextPage on page 2 stays there.
		page=Mathf.Clamp(page, 0, Helpy.Length-1);
		HelpPanel.renderer.material.SetTexture ("_MainTex", Helpy[page]);
	}
	
	public void PrevPage()
	{
		page--;
		page=Mathf.Clamp(page, 0, Helpy.Length-1);
		HelpPanel.renderer.material.SetTexture ("_MainTex", Helpy[page]);
	}
	
}
