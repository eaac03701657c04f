/*
 * Drives the menu screens from button events and the Escape key, and keeps the in-game text
 * displays in step with TheGame's statistics. onButtonPressed and onGameOver are subscribed while
 * the component is enabled. They pick which panels to show or hide and record the current screen
 * in MenuScreen, which Update reads to map Escape to a button. Panels are shown and hidden through
 * ShowMenu and HideMenu, which wait a delay and then broadcast Show or Hide to the panel, where
 * MenuAnim, PopupAnim and ObjectivesDone react. timer_disable_buttons is set by most transitions
 * and counted down each frame; while it is above zero, every button press is dropped.
 */
using UnityEngine;
using System.Collections;

public class GameMenu : MonoBehaviour
{
	
	/// <summary>
	/// Assigned in Awake, so it is null for anything that reads it before this component wakes.
	/// </summary>
	public static GameMenu instance=null;
	
	/// <summary>
	/// The screen with focus. Update reads it only to choose what Escape does, and the button
	/// handlers set it on each transition.
	/// </summary>
	enum eMenuScreens
	{
		MainMenuScreen,
		GameMenuScreen,
		ObjectiveScreen,
		SummaryScreen,
		HelpScreen,
		PauseMenuScreen,
		DonateScreen,
	};
	eMenuScreens MenuScreen;
	
	public Camera GuiCamera;
	
	public GameObject Fader;
	/// <summary>
	/// Alpha of the full-screen fade. Awake sets it to 1, Update lowers it by 0.04 per frame, and
	/// -1 marks the fade as finished.
	/// </summary>
	float fader=0f;
	
	public GameObject MainMenu;
	public GameObject PauseMenu;
	public GameObject PauseGUIMenu;
	public GameObject SummaryMenu;
	public GameObject GameGUIMenu;
	public GameObject ObjectivesDoneMenu;
	public GameObject DonateMenu;
	public GameObject TutorialMenu;
	public GameObject HelpMenu;
	
	public GameObject CounterBirdsInRow;
	public GameObject CounterFuryTime;
	/// <summary>
	/// Whether each counter panel is currently shown, so Show or Hide is broadcast once per change
	/// rather than every frame.
	/// </summary>
	bool CounterBirdsOpen=false;
	bool CounterFuryOpen=false;
	
	public GameObject GoPopup;
	public GameObject ObjectivePopup;
	public GameObject WavePopup;
	
	
	public TextMesh AchievedObjectiveName;
	public TextMesh WavePopupName;
	
	
	public TextMesh Score;
	public TextMesh ScoreMultiplierMainMenu;
	public TextMesh ScoreMultiplierPauseMenu;
	public TextMesh ScoreMultiplierObjectivesMenu;
	public TextMesh [] ObjectivesMainMenu;
	public TextMesh [] ObjectivesPauseMenu;
	public TextMesh BirdsToGoText;
	public TextMesh ComboText;
	public TextMesh CounterBirdsText;
	public TextMesh CounterFuryText;
	public AnimationCurve PointsPop;
	
	/// <summary>
	/// Starts at -1 so the first Update writes the combo text for any non-negative value.
	/// </summary>
	int current_combo=-1;
	
	GameObject current_menu;
	GameObject target_menu;
	
	/// <summary>
	/// Format templates read from the TextMesh texts in Start. Every later text update formats into
	/// these, so the scene texts must hold the placeholders, e.g. {0} for the score.
	/// </summary>
	string orginal_score_string;
	string orginal_objective_string;
	string orginal_scoremultiplier_string;
	string orginal_birdstogo_string;
	string orginal_combo_string;
	
	int set_score=0;
	/// <summary>
	/// Counts from 1 down to 0 after each score change and drives the score scale pop.
	/// </summary>
	float score_pop_timer=0f;
	Vector3 org_score_scale;
	
	/// <summary>
	/// While above zero, onButtonPressed ignores every press. Update lowers it by 0.03 per frame,
	/// not per second, so a value of 1 lasts about 34 frames and still counts down while
	/// Time.timeScale is 0.
	/// </summary>
	float timer_disable_buttons=0f;
	
	bool allow_interstitals=false;
	
	int counter_birds_set=0;
	int counter_fury_set=0;
	
	/// <summary>
	/// Set by ToggleTutorial; NewGame, MainMenu and game over read it to close the tutorial panel
	/// if it is open.
	/// </summary>
	[HideInInspector]
	public bool tutorial_open=false;
	
	void Awake ()
	{
		
		instance=this;
		
		// Start fully opaque so the scene fades in.
		fader=1f; 
		Color c=Fader.renderer.material.GetColor("_Color");
		c.a=fader;
		Fader.renderer.material.SetColor("_Color",c);
		
		// Base scale that the score pop adds to.
		org_score_scale=Score.transform.localScale;
		
		MenuScreen=eMenuScreens.MainMenuScreen;
	}
	
	void Start ()
	{
		
		// Capture the templates before any formatting overwrites the texts. ObjectivesMainMenu[0]
		// supplies the template for all six objective lines.
		orginal_objective_string= ObjectivesMainMenu[0].text;
		orginal_scoremultiplier_string= ScoreMultiplierMainMenu.text;
		orginal_score_string= Score.text;
		orginal_birdstogo_string= BirdsToGoText.text;
		orginal_combo_string= ComboText.text ;
		
		// ShowMenu on MainMenu also fills the objective lines before its one-second delay.
		StartCoroutine(ShowMenu(MainMenu,1f));
		
		allow_interstitals=false;
	}
	
	void OnEnable()
	{
		EventManaga.onButtonPressed += onButtonPressed;
		EventManaga.onGameOver += onGameOver;
	}
	
	void OnDisable()
	{
		EventManaga.onButtonPressed -= onButtonPressed;
		EventManaga.onGameOver -= onGameOver;
	}
	
	void Update ()
	{
		// These are separate ifs, so a handler that changes MenuScreen can make a later check
		// match in the same frame. The button lock set by that handler makes the chained call
		// return at once: Pause sets 0.5, so the Resume that follows it is dropped.
		if(Input.GetKeyUp(KeyCode.Escape) )
		{
			
			if(MenuScreen==eMenuScreens.MainMenuScreen)
			{
	      		Application.Quit();
			}
			
			if(MenuScreen==eMenuScreens.GameMenuScreen)
			{
	      		onButtonPressed(Button.eButtonID.Pause);
			}
			
			if(MenuScreen==eMenuScreens.PauseMenuScreen)
			{
	      		onButtonPressed(Button.eButtonID.Resume);
			}
			
			if(MenuScreen==eMenuScreens.ObjectiveScreen)
			{
	      		onButtonPressed(Button.eButtonID.ExitObjectivesDone);
			}
			
			if(MenuScreen==eMenuScreens.SummaryScreen)
			{
	      		onButtonPressed(Button.eButtonID.ExitSummary);
			}
			
			if(MenuScreen==eMenuScreens.HelpScreen)
			{
	      		onButtonPressed(Button.eButtonID.HelpExit);
			}
			
			if(MenuScreen==eMenuScreens.DonateScreen)
			{
	      		onButtonPressed(Button.eButtonID.ExitDonate);
			}
		}
		
		// Whole seconds of fever time shown as mm:ss, rewritten only when the second changes; e.g.
		// 125.7 floors to 125, giving 2 minutes and 5 seconds, "02:05".
		int fur=Mathf.FloorToInt(TheGame.instance.statistics_fever_timer);
		if(fur != counter_fury_set)
		{
			counter_fury_set=fur;
			int m=Mathf.FloorToInt(fur/60f);
			int s=fur%60;
			CounterFuryText.text=string.Format("{0:00}:{1:00}", m, s);
		}
		
		if(TheGame.instance.statistics_birdsinarow != counter_birds_set)
		{
			counter_birds_set=TheGame.instance.statistics_birdsinarow;
			CounterBirdsText.text=TheGame.instance.statistics_birdsinarow.ToString();
		}
		
		// The streak counter appears at 10 birds in a row during play, and hides when the streak
		// drops below that or play stops.
		if(TheGame.instance.statistics_birdsinarow >= 10 && TheGame.instance.game_on)
		{
			if(!CounterBirdsOpen)
			{
				CounterBirdsOpen=true;
				StartCoroutine(ShowMenu(CounterBirdsInRow,0f));
			}
		}else
		{
			if(CounterBirdsOpen)
			{
				CounterBirdsOpen=false;
				StartCoroutine(HideMenu(CounterBirdsInRow,0f));
			}
		}
		
		// The fever counter is shown only while the fever timer exceeds 5 seconds during play.
		if(TheGame.instance.statistics_fever_timer > 5f && TheGame.instance.game_on)
		{
			if(!CounterFuryOpen)
			{
				CounterFuryOpen=true;
				StartCoroutine(ShowMenu(CounterFuryTime,0f));
			}
		}else
		{
			if(CounterFuryOpen)
			{
				CounterFuryOpen=false;
				StartCoroutine(HideMenu(CounterFuryTime,0f));
			}
		}
		
		// score_pop_timer falls from 1 to 0 in half a second, so the curve is sampled from 0 to 1.
		// Its value times 0.3 is added to every axis of the base scale; a curve value of 1 makes
		// the score 0.3 larger.
		if(score_pop_timer > 0f)
		{
			score_pop_timer -= Time.deltaTime*2f;
			if(score_pop_timer <0f) score_pop_timer=0f;
			
			float len=PointsPop.Evaluate(1f - score_pop_timer);
			Score.transform.localScale=org_score_scale+Vector3.one*len*0.3f;
		}
		
		// Frame-based fade: from 1 the alpha passes zero after 25 frames, then the renderer is
		// turned off and fader is parked at -1.
		if(fader >0f)
		{
			fader-=0.04f;
			Color c=Fader.renderer.material.GetColor("_Color");
			c.a=fader;
			Fader.renderer.material.SetColor("_Color",c);
		}else
		{
			Fader.renderer.enabled=false;
			fader=-1;
		}
		
		// Fever mode shows the combo doubled, e.g. 3 is shown as 6.
		int x=TheGame.instance.GetCombo();
		if(TheGame.instance.fever_mode)
		{
			x *= 2;
		}
		
		if(current_combo != x)
		{
			current_combo=x;
			ComboText.text=string.Format(orginal_combo_string, x);
		}
		
		if(timer_disable_buttons > 0f)
		{
			timer_disable_buttons-=0.03f;
		}
	}
	
	/// <summary>
	/// Hides any open counter panels and clears their flags, so Update can show them again when
	/// their conditions next hold.
	/// </summary>
	void HideCounters()
	{
		if(CounterBirdsOpen)
		{
			CounterBirdsOpen=false;
			StartCoroutine(HideMenu(CounterBirdsInRow,0f));
		}
		if(CounterFuryOpen)
		{
			CounterFuryOpen=false;
			StartCoroutine(HideMenu(CounterFuryTime,0f));
		}
	}
	
	/// <summary>
	/// Handles every menu button, whether it is pressed or simulated by Escape in Update. The lock
	/// check comes first, so a blocked press plays no sound and changes nothing. Each branch hides
	/// and shows panels with staggered delays, sets the lock, and records the new MenuScreen.
	/// </summary>
	void onButtonPressed(Button.eButtonID ID)
	{
		if(timer_disable_buttons >0f) return;
		
		audio.Play();
		
		if(ID == Button.eButtonID.Play)
		{
			EventManaga.PlayButtonPressed();
			StartCoroutine(HideMenu(MainMenu,0f));
			StartCoroutine(ShowMenu(GameGUIMenu,0.5f));
			// The pause button appears 4.5 seconds after Play, later than the game HUD at 0.5
			// seconds.
			StartCoroutine(ShowMenu(PauseGUIMenu,4.5f));
			StartCoroutine(ShowMenu(GoPopup,0.9f));
			timer_disable_buttons=1f;
			MenuScreen=eMenuScreens.GameMenuScreen;
		}
		
		if(ID == Button.eButtonID.Pause)
		{
			// No pause once TheGame's game_time is above 0.98; MenuScreen then stays on the game
			// screen.
			if(TheGame.instance.game_time > 0.98f) return;
			EventManaga.PauseButtonPressed();
			StartCoroutine(ShowMenu(PauseMenu,0f));
			StartCoroutine(HideMenu(PauseGUIMenu,0f));
			timer_disable_buttons=0.5f;
			// Freezes scaled time. Resume, NewGame and MainMenu each set it back to 1.
			Time.timeScale=0;
			
			MenuScreen=eMenuScreens.PauseMenuScreen;
		}
		
		if(ID == Button.eButtonID.Resume)
		{
			Time.timeScale=1;
			EventManaga.ResumeButtonPressed();
			StartCoroutine(HideMenu(PauseMenu,0f));
			StartCoroutine(ShowMenu(PauseGUIMenu,0f));
			timer_disable_buttons=0.5f;
			
			MenuScreen=eMenuScreens.GameMenuScreen;
		}
		
		if(ID == Button.eButtonID.NewGame)
		{
			Time.timeScale=1;
			EventManaga.NewGameButtonPressed();
			TheGame.instance.isObjectivesdDone();
			StartCoroutine(ShowMenu(PauseGUIMenu,0f));
			StartCoroutine(HideMenu(PauseMenu,0f));
			timer_disable_buttons=1f;
			
			StartCoroutine(ShowMenu(GoPopup,0.9f));
			
	      	// NewGame and MainMenu both save progress after checking the objectives.
	      	SaveGame.instance.Save();
			
			HideCounters();
			
			MenuScreen=eMenuScreens.GameMenuScreen;
			
			if(tutorial_open)
			{
				ToggleTutorial(false);
			}
		}
		
		if(ID == Button.eButtonID.MainMenu)
		{
			Time.timeScale=1;
			EventManaga.MainMenuButtonPressed();
			
			TheGame.instance.isObjectivesdDone();
			StartCoroutine(HideMenu(PauseGUIMenu,0f));
			StartCoroutine(HideMenu(GameGUIMenu,0f));
			StartCoroutine(HideMenu(PauseMenu,0f));
			StartCoroutine(ShowMenu(MainMenu,0.4f));
			
	      	SaveGame.instance.Save();
			
			HideCounters();
			
			MenuScreen=eMenuScreens.MainMenuScreen;
			
			timer_disable_buttons=1f;
			
			if(tutorial_open)
			{
				ToggleTutorial(false);
			}
		}
		
		if(ID == Button.eButtonID.ExitObjectivesDone)
		{
			ObjectivesDone s=ObjectivesDoneMenu.GetComponent<ObjectivesDone>();
			// The summary opens only when ObjectivesDone is idle (state -1), after its reveal
			// sequence has finished. Otherwise the press plays the sound and does nothing else.
			// The lock of 4 lasts about 134 frames.
			if(s.state==-1)
			{
				StartCoroutine(HideMenu(ObjectivesDoneMenu,0.1f));
				StartCoroutine(ShowMenu(SummaryMenu,1.7f));
				timer_disable_buttons=4;
				
				MenuScreen=eMenuScreens.SummaryScreen;
			}
		}
		
		if(ID == Button.eButtonID.ExitSummary)
		{
			EventManaga.ExitSummaryButtonPressed();
			StartCoroutine(HideMenu(SummaryMenu,0f));
			StartCoroutine(ShowMenu(MainMenu,0.4f));
			timer_disable_buttons=1f;
			
			MenuScreen=eMenuScreens.MainMenuScreen;
		}
		
		if(ID == Button.eButtonID.Donate)
		{
			StartCoroutine(HideMenu(MainMenu,0f));
			StartCoroutine(ShowMenu(DonateMenu,0.4f));
			timer_disable_buttons=1f;
			MenuScreen=eMenuScreens.DonateScreen;
		}
		
		if(ID == Button.eButtonID.ExitDonate)
		{
			StartCoroutine(HideMenu(DonateMenu,0f));
			StartCoroutine(ShowMenu(MainMenu,0.4f));
			timer_disable_buttons=1f;
			MenuScreen=eMenuScreens.MainMenuScreen;
		}
		
		if(ID == Button.eButtonID.Score)
		{
			// Leaderboards open only when the wrapper reports that it is available and
			// authenticated.
			if(OpenFeintWrapper.instance.isAvailableAndAuthenticated())
			{
				OpenFeintWrapper.instance.showLeaderboards();
			}
		}
		
		if(ID == Button.eButtonID.Help)
		{
			MenuScreen=eMenuScreens.HelpScreen;
			StartCoroutine(HideMenu(MainMenu,0f));
			StartCoroutine(ShowMenu(HelpMenu,0.4f));
			// HelpMenu.Open on the panel resets it to the first page.
			HelpMenu.SendMessage("Open", SendMessageOptions.DontRequireReceiver);
		}
		
		if(ID == Button.eButtonID.HelpExit)
		{
			StartCoroutine(HideMenu(HelpMenu,0f));
			StartCoroutine(ShowMenu(MainMenu,0.4f));
			MenuScreen=eMenuScreens.MainMenuScreen;
		}
		if(ID == Button.eButtonID.HelpNext)
		{
			HelpMenu.SendMessage("NextPage", SendMessageOptions.DontRequireReceiver);	
		}
		if(ID == Button.eButtonID.HelpPrev)
		{
			HelpMenu.SendMessage("PrevPage", SendMessageOptions.DontRequireReceiver);	
		}
		
		if(ID == Button.eButtonID.WebPage)
		{
			Application.OpenURL("http://www.studio.example");	
		}
		
		if(ID == Button.eButtonID.Twitter)
		{
			Application.OpenURL("http://twitter.com/#!/examplestudiogames");	
		}
		
		if(ID == Button.eButtonID.FaceBook)
		{
			Application.OpenURL("http://www.facebook.com/examplestudio.fan");	
		}
		
		if(ID == Button.eButtonID.MoreGames)
		{
			Application.OpenURL("http://www.studio.example/redirect/birds_android_market.html");	
		}
		
		if(ID == Button.eButtonID.Donate1)
		{
		}
	}
	
	/// <summary>
	/// Formats the new score into its template and restarts the pop animation that Update plays.
	/// </summary>
	public void UpdateScore(int score)
	{
		set_score=score;
		Score.text=string.Format(orginal_score_string,score);
		score_pop_timer=1f;
	}
	
	/// <summary>
	/// Fills the three objective lines on both the main and pause menus for the objective index
	/// saved in SaveGame, then both score multiplier texts. Each line is formatted with {0} as the
	/// mark, "x" for a status of 1 and a space otherwise, and {1} as the objective text.
	/// </summary>
	void UpdateObjectives()
	{
		int o=SaveGame.Objective;
		string ch="";
		string ob="";
		
		if(SaveGame.Objectiv1Status==1)
		{
			ch="x";
		}else
		{
			ch=" ";
		}
		ob=TheGame.instance.Objectives[o].Objective1;
		
		ObjectivesMainMenu[0].text= string.Format( orginal_objective_string, ch, ob);
		ObjectivesPauseMenu[0].text= string.Format( orginal_objective_string, ch, ob);
		
		if(SaveGame.Objectiv2Status==1)
		{
			ch="x";
		}else
		{
			ch=" ";
		}
		ob=TheGame.instance.Objectives[o].Objective2;
		
		ObjectivesMainMenu[1].text= string.Format( orginal_objective_string, ch, ob);
		ObjectivesPauseMenu[1].text= string.Format( orginal_objective_string, ch, ob);
		
		if(SaveGame.Objectiv3Status==1)
		{
			ch="x";
		}else
		{
			ch=" ";
		}
		ob=TheGame.instance.Objectives[o].Objective3;
		
		ObjectivesMainMenu[2].text= string.Format( orginal_objective_string, ch, ob);
		ObjectivesPauseMenu[2].text= string.Format( orginal_objective_string, ch, ob);
	
		ScoreMultiplierMainMenu.text= string.Format( orginal_scoremultiplier_string, TheGame.instance.Objectives[SaveGame.Objective].ScoreMultiplier);
		ScoreMultiplierPauseMenu.text= string.Format( orginal_scoremultiplier_string, TheGame.instance.Objectives[SaveGame.Objective].ScoreMultiplier);
	}
	
	/// <summary>
	/// Runs on the game-over event. It clears the in-game HUD, the counters and the tutorial, then
	/// shows either the objectives-completed panel or the summary.
	/// </summary>
	void onGameOver()
	{
		StartCoroutine(HideMenu(PauseGUIMenu,0f));
		StartCoroutine(HideMenu(GameGUIMenu,0f));
		
		HideCounters();
		
		if(tutorial_open)
		{
			ToggleTutorial(false);
		}
		
		if(TheGame.instance.isObjectivesdDone()==true)
		{
			// The summary follows later, from ExitObjectivesDone.
			StartCoroutine(ShowMenu(ObjectivesDoneMenu,0.3f));
			
			MenuScreen=eMenuScreens.ObjectiveScreen;
		}else
		{
			MenuScreen=eMenuScreens.SummaryScreen;
			
			StartCoroutine(ShowMenu(SummaryMenu,0.3f));
			// Locks the buttons for about 100 frames after the summary is shown.
			timer_disable_buttons=3;
		}
		
		ScoreMultiplierObjectivesMenu.text= string.Format( orginal_scoremultiplier_string, TheGame.instance.Objectives[SaveGame.Objective].ScoreMultiplier);
	}
	
	/// <summary>
	/// The objective texts are refreshed at once, before the wait, so they are current when the
	/// panel starts to slide in. After the delay, Show is broadcast to the target and all its
	/// children; components without a Show method are skipped.
	/// </summary>
	IEnumerator ShowMenu(GameObject target, float delay)
	{
		if(target==MainMenu || target==PauseMenu)
		{
			UpdateObjectives();
		}
		
		yield return new WaitForSeconds(delay);
		target.BroadcastMessage ("Show", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Works like ShowMenu, but broadcasts Hide and does not refresh any text.
	/// </summary>
	IEnumerator HideMenu(GameObject target, float delay)
	{
		yield return new WaitForSeconds(delay);
		target.BroadcastMessage ("Hide", SendMessageOptions.DontRequireReceiver);
	}
	
	
	/// <summary>
	/// Puts the achieved objective's name on a popup and refreshes the objective lines from
	/// SaveGame.
	/// </summary>
	public void ObjectiveAchieved(string name)
	{
		AchievedObjectiveName.text=name;
		UpdateObjectives();
		StartCoroutine(ShowMenu(ObjectivePopup,0f));
	}
	
	/// <summary>
	/// Sets the wave label and slides the wave popup in.
	/// </summary>
	public void ShowWave(int id)
	{
		WavePopupName.text=id.ToString();
		StartCoroutine(ShowMenu(WavePopup,0f));
	}
	
	/// <summary>
	/// Shows or hides the tutorial panel and records the state in tutorial_open.
	/// </summary>
	public void ToggleTutorial(bool visible)
	{
		if(visible)
		{
			StartCoroutine(ShowMenu(TutorialMenu,0f));
			tutorial_open=true;
		}else
		{
			StartCoroutine(HideMenu(TutorialMenu,0f));
			tutorial_open=false;
		}
	}
}
