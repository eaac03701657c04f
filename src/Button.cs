/*
 * Turns clicks on this object's collider into button presses and fades a highlight. A press
 * hit-tested from the GUI camera shows the highlight. A release over the collider raises
 * EventManaga.ButtonPressed with this button's ID. Any release starts the highlight fading, and it
 * deactivates itself once nearly invisible.
 */
using UnityEngine;

public class Button : MonoBehaviour {

	public enum eButtonID {	WybierzMnie
							, Play
							, Score
							, Help
							, Pause
							, Resume
							, NewGame
							, MainMenu
							, ExitSummary
							, ExitObjectivesDone
							, Donate
							, ExitDonate
							, WebPage
							, Twitter
							, FaceBook
							, Donate1
							, Donate2
							, Donate3
							, HelpNext
							, HelpPrev
							, HelpExit
							, MoreGames
	};

	public eButtonID ID;
	public GameObject Podswietlenie;
	private float podswietlenie_alfa;
	private float podswietlenie_alfa_target;
	private Color org_color;
	// Use this for initialization
	void Start () {
		if(Podswietlenie!= null)
		{
			// The original color is kept so each frame scales alpha from it rather than from an
			// already-faded value.
			org_color = Podswietlenie.renderer.material.GetColor("_Color");
			Color cc = org_color;
			// podswietlenie_alfa starts at 0, so the highlight begins fully transparent.
			cc.a = org_color.a * podswietlenie_alfa;
			Podswietlenie.renderer.material.SetColor("_Color", cc);
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(Podswietlenie != null && Podswietlenie.gameObject.active)
		{
			// Eases 20% per frame toward the target. The object is deactivated below 0.01 alpha,
			// but only once the target is 0.
			podswietlenie_alfa = Mathf.Lerp(podswietlenie_alfa, podswietlenie_alfa_target, 0.2f);
			Color cc = org_color;
			cc.a = org_color.a * podswietlenie_alfa;
			Podswietlenie.renderer.material.SetColor("_Color", cc);

			if(podswietlenie_alfa_target == 0 && podswietlenie_alfa < 0.01)
			{
				Podswietlenie.SetActiveRecursively(false);
			}
		}
		if(Input.GetMouseButtonDown(0))
		{
			RaycastHit myRayHit;
			// Tests only this object's collider, up to 10000 units along the ray through the
			// mouse.
			if (this.collider.Raycast(GameMenu.instance.GuiCamera.ScreenPointToRay(Input.mousePosition), out myRayHit, 10000.0f))
			{
				if(Podswietlenie != null && !Podswietlenie.gameObject.active)
				{
					podswietlenie_alfa_target = 1.0f;
					Podswietlenie.SetActiveRecursively(true);
				}
			}
		}
		if(Input.GetMouseButtonUp(0))
		{
			RaycastHit myRayHit;
			if (this.collider.Raycast(GameMenu.instance.GuiCamera.ScreenPointToRay(Input.mousePosition), out myRayHit, 10000.0f))
			{
				EventManaga.ButtonPressed(ID);
			}
			// The fade starts on any release, even one made away from the button.
			if(Podswietlenie != null)
			{
				podswietlenie_alfa_target = 0f;
			}
		}
	}
}
