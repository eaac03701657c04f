/*
 * Runs one round of play as a scene singleton. Menu events from EventManaga start, pause, resume
 * and end a round. Update then advances game_time from 0 to 1 at the objective's rate plus
 * time_modificator, eases the master animation and the day/night music toward it, and spawns birds
 * on a 3 s timer from the current wave's odds. When game_time reaches 1 it saves kill counts and
 * reports scores. OnBirdHit, called from elsewhere, drives fever mode, wave progress and the time
 * slowdown, while UpdateObjectives checks the per-round statistics once a second and stores
 * finished objectives in SaveGame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TheGame : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake; GetCombo and OnBirdHit read values through it, so a scene should hold a
	/// single TheGame.
	/// </summary>
	public static TheGame instance;

	public Animation MainAnim;
	public ParticleEmitter[] HityPtaka;
	/// <summary>
	/// Fraction of the day that has passed: 0 at round start, and the round ends at 1. It also
	/// positions the master animation and sets the music crossfade.
	/// </summary>
	public float game_time = 0;
	/// <summary>
	/// Added to the objective's UplywCzasu to set the clock's speed; ChangeTimeModificator keeps it
	/// within ±UplywCzasu*ModificatorMaxProcent.
	/// </summary>
	[HideInInspector] public float time_modificator = 0;
	public float ModificatorMaxProcent;
	public float ModificatorStep;
	[HideInInspector] public bool game_on = false;
	[HideInInspector] public bool pause_mode = false;
	bool start_sequence = false;
	bool end_sequence = false;
	bool wave_transition = false;
	/// <summary>
	/// Counts down in Update. While wave_transition is true, the clock, spawning, fever and
	/// tutorial logic are frozen.
	/// </summary>
	float wave_transition_timer = 0;
	
	public sObjective[] Objectives;
	public sWave[] Waves;
	
	int score = 0;
	[HideInInspector]
	public int statistics_shotfired;
	[HideInInspector]
	public int statistics_birdhit;
	[HideInInspector]
	public int statistics_birdsinarow;
	[HideInInspector]
	public int statistics_birdsinarow_max;
	[HideInInspector]
	public int statistics_combocounter;
	[HideInInspector]
	public int statistics_kebabbirdsinarow;
	[HideInInspector]
	public int statistics_arrowmaxhit;
	[HideInInspector]
	public int statistics_fallingarrowhitcount;
	[HideInInspector] public int current_wave_birds_to_shoot = 0;
	/// <summary>
	/// Per-bird-type counters sized 10 in Awake; game over adds only indices 0 to 5 into SaveGame.
	/// </summary>
	[HideInInspector] public int[] statistics_bird_escaped;
	[HideInInspector] public int[] statistics_bird_hit;
	[HideInInspector] public int objective;
	[HideInInspector] public int wave;
	/// <summary>
	/// Local copies of SaveGame's objective flags, where 1 means achieved. UpdateObjectives tests
	/// only those still at 0, so each objective is reported once.
	/// </summary>
	int objective_1_status = 0;
	int objective_2_status = 0;
	int objective_3_status = 0;

	public GameObject MsxDay;
	public GameObject MsxNight;
	public AnimationCurve DayNightVolume;

	/// <summary>
	/// Starts at 100 so the spawn check passes on the first playing frame.
	/// </summary>
	float emiter_timer = 100;
	
	/// <summary>
	/// Seconds since the last hit; once it exceeds 2.2 the fever streak is cleared.
	/// </summary>
	float bird_hit_interval = 0;
	[HideInInspector] public int fever_counter = 0;
	[HideInInspector] public bool fever_mode = false;
	public ParticleEmitter[] Fever;
	public ParticleEmitter[] Kebaby;

	public GameObject FeverAudio;
	public GameObject Rooster;
	bool stats = false;
	bool dog_fired = false;
	public GameObject DogSound;

	float tutorial_timer = 0;
	[HideInInspector] public float statistics_fever_timer = 0;
	int statistice_fever_counter = 0;
	
	/// <summary>
	/// Keeps each achievement from being reported more than once per session; indices 1 to 5 are
	/// used.
	/// </summary>
	bool[] AchievementsSet;

	/// <summary>
	/// Filled by RegisterArrow and UnregisterArrow and scanned by isArrowNear.
	/// </summary>
	List<Transform> flying_arrows = new List<Transform>();
	
	[ContextMenu("Reset Save")]
	void ResetSave() {
		PlayerPrefs.DeleteAll();
	}
	
	void Awake() {
		statistics_bird_escaped = new int[10];
		statistics_bird_hit = new int[10];
		instance = this;
		AchievementsSet = new bool[10];
	}
	
	/// <summary>
	/// The master animation is parked at its end with speed 0, so it moves only when normalizedTime
	/// is set by hand.
	/// </summary>
	void Start() {
		SecurePrefs.SetInt("IPaidForThis",158);
		game_time = 1;
		MainAnim.Play();
		MainAnim["Master Anim"].speed = 0;
		MainAnim["Master Anim"].normalizedTime = 1;
		
		UpdateLocalObjectiveStatus();
		// If all three objectives of the saved objective are done and it is not the last, move to
		// the next objective with cleared flags. The local copies are then read again.
		if (SaveGame.Objectiv1Status == 1 && SaveGame.Objectiv2Status == 1 && SaveGame.Objectiv3Status == 1 && SaveGame.Objective < Objectives.Length - 1) {
			SaveGame.Objectiv1Status = 0;
			SaveGame.Objectiv2Status = 0;
			SaveGame.Objectiv3Status = 0;
			SaveGame.Objective ++;
		}
		UpdateLocalObjectiveStatus();

		objective = SaveGame.Objective;

		// Objective checks run once a second, starting after 1 s.
		InvokeRepeating("UpdateObjectives",1,1);
		Invoke("LoginToGC",2);
	}

	void LoginToGC() {
		OpenFeintWrapper.instance.login();
	}
	
	void OnEnable() {
		// These subscriptions are removed in OnDisable, so a disabled instance gets no menu
		// events.
		EventManaga.onPlayButton += onPlayButton;
		EventManaga.onPauseButton += onPauseButton;
		EventManaga.onResumeButton += onResumeButton;
		EventManaga.onMainMenuButton += onMainMenuButton;
		EventManaga.onNewGameButton += onNewGameButton;
	}
	
	void OnDisable() {
		EventManaga.onPlayButton -= onPlayButton;
		EventManaga.onPauseButton -= onPauseButton;
		EventManaga.onResumeButton -= onResumeButton;
		EventManaga.onMainMenuButton -= onMainMenuButton;
		EventManaga.onNewGameButton -= onNewGameButton;
	}
	
	void ResetGame() {
		game_time = 0;
		score = 0;
		wave = 0;
		statistics_shotfired = 0;
		statistics_birdhit = 0;
		statistics_combocounter = 0;
		statistics_arrowmaxhit = 0;
		// Waves must have at least one entry.
		current_wave_birds_to_shoot = Waves[0].BirdsToShoot;

		statistics_shotfired = 0;
		statistics_birdhit = 0;
		statistics_birdsinarow = 0;
		statistics_birdsinarow_max = 0;
		statistics_arrowmaxhit = 0;
		statistics_fallingarrowhitcount = 0;
		statistics_fever_timer = 0;
		statistice_fever_counter = 0;
		statistics_kebabbirdsinarow = 0;

		time_modificator = 0;
		
		dog_fired = false;

		fever_counter = 0;
		
		for(int i = 0;i != statistics_bird_escaped.Length;i++) {
			statistics_bird_escaped[i] = 0;
			statistics_bird_hit[i] = 0;
		}
		

		if (GameMenu.instance.tutorial_open) {
			GameMenu.instance.ToggleTutorial(false);
		}
		tutorial_timer = 0;
	}
	
	void onPlayButton() {
		// The 8 s transition holds gameplay logic. After 1 s, _PlayButtonDelayed starts
		// start_sequence, which rewinds the animation, sets game_on and schedules SetWave, and
		// SetWave shortens the timer to 1 s.
		ResetGame();
		GameMenu.instance.UpdateScore(score);
		wave_transition = true;
		wave_transition_timer = 8;
		Invoke("_PlayButtonDelayed",1);
	}
	
	void _PlayButtonDelayed() {
		Rooster.audio.Play();
		start_sequence = true;
	}
	
	void onPauseButton() {
		game_on = false;
		pause_mode = true;
	}
	
	void onResumeButton() {
		game_on = true;
		pause_mode = false;
	}
	
	void onMainMenuButton() {
		// end_sequence then moves the animation forward to its end.
		game_on = false;
		end_sequence = true;
	}
	
	void onNewGameButton() {
		// Same path as onPlayButton, except that it also leaves pause mode and hides the tutorial.
		ResetGame();
		GameMenu.instance.UpdateScore(score);
		game_on = false;
		pause_mode = false;
		wave_transition = true;
		wave_transition_timer = 8;
		Invoke("_PlayButtonDelayed",1);
		
		if (GameMenu.instance.tutorial_open) {
			GameMenu.instance.ToggleTutorial(false);
		}
	}
	
	void StartGame() {
		ResetGame();
		GameMenu.instance.UpdateScore(score);
	}
	
	void Update () {
		if (game_on) {
			if (!wave_transition) {
				bird_hit_interval += Time.deltaTime;
				// No hit for more than 2.2 s ends fever and its streak.
				if (bird_hit_interval > 2.2f) {
					fever_counter = 0;
					fever_mode = false;
				}

				//fever mode stuff
				if (fever_mode) {
					statistics_fever_timer += Time.deltaTime;
					for(int i = 0;i != Fever.Length;i++) {
						Fever[i].emit = true;
					}
				}
				else {
					statistics_fever_timer = 0;
					for(int i = 0;i != Fever.Length;i++) {
						Fever[i].emit = false;
					}
				}
				
				
				// The tutorial opens after 10 s without a shot, or after 1 s the very first time
				// (FirstTime pref still 0). It closes once more than one shot has been fired.
				if (!GameMenu.instance.tutorial_open && statistics_shotfired == 0) {
					tutorial_timer += Time.deltaTime;
					float tut_time = 10;
					if (PlayerPrefs.GetInt("FirstTime",0) == 0) tut_time = 1;
					if (tutorial_timer > tut_time) {
						PlayerPrefs.SetInt("FirstTime",1);
						GameMenu.instance.ToggleTutorial(true);
					}
				}
				if (GameMenu.instance.tutorial_open) {
					if (statistics_shotfired > 1) {
						GameMenu.instance.ToggleTutorial(false);
					}
				}

				// For example, with UplywCzasu 0.01 and no modificator, a day lasts 100 s.
				game_time += (time_modificator + Objectives[objective].UplywCzasu ) * Time.deltaTime;
				
				// The animation closes 5% of the gap to game_time each frame instead of jumping to
				// it.
				MainAnim["Master Anim"].normalizedTime = Mathf.Lerp(MainAnim["Master Anim"].normalizedTime,game_time,0.05f);
				// Plays once per round, when 95% of the day has passed; ResetGame clears
				// dog_fired.
				if (game_time >= 0.95f && !dog_fired) {
					dog_fired = true;
					DogSound.audio.Play();
				}
					
				//bird emitting code
				emiter_timer += Time.deltaTime;
				if (emiter_timer >= 3) {
					emiter_timer = 0;
					// Each bird type in the wave spawns on its own with chance BirdProb[i], since
					// that value is compared with Random.value in [0,1].
					for(int i = 0;i != Waves[wave].BirdType.Length;i++) {
						if (Random.value < Waves[wave].BirdProb[i]) {
							SpawnBird(Waves[wave].BirdType[i]);
						}
					}
				}
				// Ends the round: raises GameOver, stops the fever particles, adds this round's
				// kills of types 0 to 5 to SaveGame, saves, and starts the score reporting.
				if (game_time >= 1) {
					game_on = false;
					EventManaga.GameOver();
					
					fever_mode = false;
					for(int i = 0;i != Fever.Length;i++) {
						Fever[i].emit = false;
					}
					

					SaveGame.instance.Bird0Kills += statistics_bird_hit[0];
					SaveGame.instance.Bird1Kills += statistics_bird_hit[1];
					SaveGame.instance.Bird2Kills += statistics_bird_hit[2];
					SaveGame.instance.Bird3Kills += statistics_bird_hit[3];
					SaveGame.instance.Bird4Kills += statistics_bird_hit[4];
					SaveGame.instance.Bird5Kills += statistics_bird_hit[5];
					SaveGame.instance.Save();
					
					StartCoroutine("ReportScores");
				}
			}
		}
		// The transition timer runs even when game_on is false, such as during start_sequence.
		if (wave_transition) {
			wave_transition_timer -= Time.deltaTime;
			if (wave_transition_timer < 0) {
				wave_transition = false;
			}
		}
		if (start_sequence) {
			// Moves 10% toward 0 each frame and copies the value into game_time so the music
			// follows. Below 0.001 it snaps to 0, play starts, and SetWave runs 0.1 s later.
			MainAnim["Master Anim"].normalizedTime = Mathf.Lerp(MainAnim["Master Anim"].normalizedTime,0,0.1f);
			game_time = MainAnim["Master Anim"].normalizedTime;
			if (MainAnim["Master Anim"].normalizedTime < 0.001f) {
				MainAnim["Master Anim"].normalizedTime = 0;
				start_sequence = false;
				game_on = true;
				Invoke("SetWave",0.1f);
			}
		}
		if (end_sequence) {
			// Mirror of start_sequence, moving toward 1 and snapping above 0.999.
			MainAnim["Master Anim"].normalizedTime = Mathf.Lerp(MainAnim["Master Anim"].normalizedTime,1,0.1f);
			game_time = MainAnim["Master Anim"].normalizedTime;
			if (MainAnim["Master Anim"].normalizedTime > 0.999f) {
				MainAnim["Master Anim"].normalizedTime = 1;
				end_sequence = false;
			}
		}
		
		// The DayNightVolume curve gives the night volume and day gets the rest. A source below
		// 0.05 is stopped; otherwise it is restarted if silent.
		MsxDay.audio.volume = 1 - DayNightVolume.Evaluate(game_time);
		MsxNight.audio.volume = DayNightVolume.Evaluate(game_time);
		
		if (MsxDay.audio.volume < 0.05f) MsxDay.audio.Stop();
		else if (!MsxDay.audio.isPlaying) MsxDay.audio.Play();
		
		if (MsxNight.audio.volume < 0.05f) MsxNight.audio.Stop();
		else if (!MsxNight.audio.isPlaying) MsxNight.audio.Play();
	}
	
	void UpdateAchievements() {
		
		/*
		 * id.birds.ach.01 - 1.000 zabitych ptaszków
		 * id.birds.ach.02 - 10.000
		 * id.birds.ach.03 - 100.000
		 * id.birds.ach.04 - 200 x ptak 5 
		 * id.birds.ach.05 - 300 x ptak 4
		 */
		if (SaveGame.instance.TotalBirdKills >= 1000 && !AchievementsSet[1]) {
			AchievementsSet[1] = true;
			if (OpenFeintWrapper.instance.isAvailableAndAuthenticated())
				OpenFeintWrapper.instance.reportAchievement("id.birds.ach.01");
		}
		
		if (SaveGame.instance.TotalBirdKills >= 10000 && !AchievementsSet[2]) {
			AchievementsSet[2] = true;
			if (OpenFeintWrapper.instance.isAvailableAndAuthenticated())
				OpenFeintWrapper.instance.reportAchievement("id.birds.ach.02");
		}
		
		if (SaveGame.instance.TotalBirdKills >= 100000 && !AchievementsSet[3]) {
			AchievementsSet[3] = true;
			if (OpenFeintWrapper.instance.isAvailableAndAuthenticated())
				OpenFeintWrapper.instance.reportAchievement("id.birds.ach.03");
		}

		
		if (SaveGame.instance.Bird5Kills >= 200 && !AchievementsSet[4]) {
			AchievementsSet[4] = true;
			if (OpenFeintWrapper.instance.isAvailableAndAuthenticated())
				OpenFeintWrapper.instance.reportAchievement("id.birds.ach.04");
		}
		if (SaveGame.instance.Bird4Kills >= 300 && !AchievementsSet[5]) {
			AchievementsSet[5] = true;
			if (OpenFeintWrapper.instance.isAvailableAndAuthenticated())
				OpenFeintWrapper.instance.reportAchievement("id.birds.ach.05");
		}

	}
	
	/// <summary>
	/// Each new best is stored in SaveGame, a PlayerPrefs flag is set, and the score is submitted
	/// when authenticated. Steps are spaced 0.2 s apart.
	/// </summary>
	IEnumerator ReportScores() {
		if (score > SaveGame.HighScore) {
			SaveGame.HighScore = score;
			PlayerPrefs.SetInt("NewPointsHi",1);
			if (OpenFeintWrapper.instance.isAvailableAndAuthenticated())
				OpenFeintWrapper.instance.reportScore(score,"Birds.Leaderboard.Scores");
		}
		yield return new WaitForSeconds(0.2f);
		
		if (statistics_birdsinarow_max > SaveGame.HighScoreBirdsInARow) {
			SaveGame.HighScoreBirdsInARow = statistics_birdsinarow_max;
			PlayerPrefs.SetInt("NewBirdsRowsHi",1);
			if (OpenFeintWrapper.instance.isAvailableAndAuthenticated())
				OpenFeintWrapper.instance.reportScore(statistics_birdsinarow_max,"Birds.Leaderboard.BirdsInARow");
		}
		yield return new WaitForSeconds(0.2f);
		
		if (statistics_birdhit > SaveGame.HighScoreBirds) {
			SaveGame.HighScoreBirds = statistics_birdhit;
			PlayerPrefs.SetInt("NewBirdssHi",1);
		}
		// The lifetime total of types 0 to 5 is submitted every time, whether or not it changed.
		int total_birds = SaveGame.instance.Bird0Kills + SaveGame.instance.Bird1Kills + SaveGame.instance.Bird2Kills + SaveGame.instance.Bird3Kills + SaveGame.instance.Bird4Kills + SaveGame.instance.Bird5Kills;
		if (OpenFeintWrapper.instance.isAvailableAndAuthenticated())
			OpenFeintWrapper.instance.reportScore(total_birds,"Birds.Leaderboard.Birds");
		yield return new WaitForSeconds(0.2f);
		
		if (OpenFeintWrapper.instance.isAvailableAndAuthenticated())
			OpenFeintWrapper.instance.retrieveMyRank("Birds.Leaderboard.Scores");
		yield return new WaitForSeconds(0.2f);
		
	}

	void SpawnBird(Kontener Emiter) {
		// Takes a bird from the Kontener pool and activates it along with its children.
		GameObject bird = Emiter.GetItem();
		bird.SetActiveRecursively(true);
	}
	
	public void OnBirdHit(Vector3 position,Vector3 dir,int id) {
		if (game_on) {
			audio.Play();
			// Each hit slows the day by one ModificatorStep.
			instance.ChangeTimeModificator(-1);
			statistics_birdhit ++;
			bird_hit_interval = 0;
			
			current_wave_birds_to_shoot --;
			fever_counter++;
	
			
			SaveGame.instance.TotalBirdKills ++;
			UpdateAchievements();
			
			// Fever starts at 8 hits, each within 2.2 s of the one before;
			// statistice_fever_counter counts only entries into fever.
			if (fever_counter >= 8) {
				
				if (!fever_mode) {
					statistice_fever_counter ++;
					FeverAudio.audio.Play();
				}
				fever_mode = true;
				
			}
			
			// The last wave goes on until the day ends.
			if (current_wave_birds_to_shoot <= 0 && wave < Waves.Length - 1) {
				wave ++;
				SetWave();
			}
		}
		
		
		// The hit burst plays even when the round is not running.
		HityPtaka[id].transform.position = position;
		HityPtaka[id].localVelocity = dir * 40 ;
		HityPtaka[id].Emit();
		if (game_on) {
			ParticleEmitter[] childs = HityPtaka[id].gameObject.GetComponentsInChildren<ParticleEmitter>();
			for(int i = 0;i != childs.Length;i++) {
				if (HityPtaka[id] != childs[i]) {
					// Child emitters emit the current combo clamped to 0–10 particles.
					childs[i].minEmission = Mathf.Clamp(GetCombo(),0,10);
					childs[i].maxEmission = Mathf.Clamp(GetCombo(),0,10);
					childs[i].Emit();
				}
			}
		}
	}
	public void OnBirdPuscPiora(Vector3 position,int id) {
		if (game_on) {
			HityPtaka[id].transform.position = position;
			HityPtaka[id].localVelocity = Vector3.up * 10 ;
			// Emits half the usual particles upward, then restores the counts so OnBirdHit's full
			// burst is unchanged.
			float _min = HityPtaka[id].minEmission;
			float _max = HityPtaka[id].maxEmission;
			HityPtaka[id].minEmission /= 2;
			HityPtaka[id].maxEmission /= 2;
			HityPtaka[id].Emit();
			HityPtaka[id].minEmission = _min ;
			HityPtaka[id].maxEmission = _max ;
		}
	}
	
	public void AddPoints(int points) {
		// For example, 10 points in fever become 20, and with combo 3 add 60.
		if (fever_mode) 
			points *= 2;
		score += points * GetCombo();
		GameMenu.instance.UpdateScore(score);
	}
	
	void UpdateLocalObjectiveStatus() {
		objective_1_status = SaveGame.Objectiv1Status;
		objective_2_status = SaveGame.Objectiv2Status;
		objective_3_status = SaveGame.Objectiv3Status;
	}
	
	public bool isObjectivesdDone() {
		// Same advance as in Start, but it also updates objective and the local flags; returns
		// whether an advance happened.
		if (SaveGame.Objectiv1Status == 1 && SaveGame.Objectiv2Status == 1 && SaveGame.Objectiv3Status == 1 && SaveGame.Objective < Objectives.Length - 1) {
			SaveGame.Objectiv1Status = 0;
			SaveGame.Objectiv2Status = 0;
			SaveGame.Objectiv3Status = 0;
			SaveGame.Objective ++;
			objective = SaveGame.Objective;
			objective_1_status = 0;
			objective_2_status = 0;
			objective_3_status = 0;
			return true;
		}
		return false;
	}

	void ObjectiveAchieved(int id) {
		// Sets both the local and the saved flag, then shows that objective's text in the menu.
		if (id == 1) {
			objective_1_status = 1;
			SaveGame.Objectiv1Status = 1;
			GameMenu.instance.ObjectiveAchieved(Objectives[objective].Objective1);
		}
		if (id == 2) {
			objective_2_status = 1;
			SaveGame.Objectiv2Status = 1;
			GameMenu.instance.ObjectiveAchieved(Objectives[objective].Objective2);
		}
		if (id == 3) {
			objective_3_status = 1;
			SaveGame.Objectiv3Status = 1;
			GameMenu.instance.ObjectiveAchieved(Objectives[objective].Objective3);
		}
	}

	public void UpdateObjectives() {
		if (!game_on) return;
		//tutorial
		if (objective == 0) {
			if (objective_1_status == 0 && statistics_birdhit >= 50) ObjectiveAchieved(1);
			if (objective_2_status == 0 && statistics_birdsinarow >= 10) ObjectiveAchieved(2);
			if (objective_3_status == 0 && statistics_fallingarrowhitcount >= 3) ObjectiveAchieved(3);
		}
		if (objective == 1) {
			if (objective_1_status == 0 && score >= 20000) ObjectiveAchieved(1);
			if (objective_2_status == 0 && statistics_birdsinarow >= 20) ObjectiveAchieved(2);
			if (objective_3_status == 0 && statistics_fallingarrowhitcount >= 30) ObjectiveAchieved(3);
		}
		if (objective == 2) {
			if (objective_1_status == 0 && statistics_bird_hit[5] >= 5) ObjectiveAchieved(1);
			if (objective_2_status == 0 && statistics_arrowmaxhit >= 4) ObjectiveAchieved(2);
			if (objective_3_status == 0 && statistice_fever_counter >= 5) ObjectiveAchieved(3);
		}
		if (objective == 3) {
			if (objective_1_status == 0 && score >= 100000) ObjectiveAchieved(1);
			if (objective_2_status == 0 && statistics_birdsinarow >= 50) ObjectiveAchieved(2);
			if (objective_3_status == 0 && statistics_fever_timer >= 20) ObjectiveAchieved(3);
		}
		if (objective == 4) {
			if (objective_1_status == 0 && score >= 300000) ObjectiveAchieved(1);
			if (objective_2_status == 0 && statistics_kebabbirdsinarow >= 10) ObjectiveAchieved(2);
			if (objective_3_status == 0 && statistice_fever_counter >= 10) ObjectiveAchieved(3);
		}
	}
	
	public void SetWave() {
		// The wave number is shown 1-based. For waves after the first, game_time is clamped into
		// [0,1].
		GameMenu.instance.ShowWave(wave+1);
		wave_transition = true;
		if (wave == 0)
		{
			wave_transition_timer = 1;
		}
		else
		{
			wave_transition_timer = 1;
			game_time = Mathf.Clamp01(game_time);
		}
		
		current_wave_birds_to_shoot = Waves[wave].BirdsToShoot;
	}
	
	public int GetCombo() {
		// For example, ScoreMultiplier 2 and statistics_combocounter 5 give 7, capped at 16 and
		// never below 0.
		int MaxCombo = instance.Objectives[instance.objective].ScoreMultiplier * 8;
		return Mathf.Clamp(statistics_combocounter + instance.Objectives[instance.objective].ScoreMultiplier,0,MaxCombo);
	}
	
	public void RegisterArrow(Transform arrow) {
		flying_arrows.Add(arrow);
	}
	public void UnregisterArrow(Transform arrow) {
		// Removes only the first matching entry; does nothing if the arrow is absent.
		for(int i = 0;i != flying_arrows.Count;i++) {
			if (arrow == flying_arrows[i]) {
				flying_arrows.RemoveAt(i);
				return;
			}
		}
	}
	public void RunSzaszlyk(Vector3 pos,int ile) {
		// ile 2 picks emitter 0, and larger counts pick later ones up to the last; for example,
		// ile 5 with three emitters picks 2.
		int id = Mathf.Clamp(ile-2, 0, Kebaby.Length-1);
		Kebaby[id].transform.position = pos;
		Kebaby[id].Emit();
	}
	/// <summary>
	/// Returns 0 if no arrow matches. Otherwise it answers for the first arrow in the list within 2
	/// units vertically and 1.2–6.5 units horizontally: 1 if the arrow lies in the direction
	/// speed's sign points to, and 2 if it lies opposite. With speed 0, no arrow matches.
	/// </summary>
	public int isArrowNear(Transform bird,float speed) {
		for(int i = 0;i != flying_arrows.Count;i++) {
			Transform arr = flying_arrows[i];
			if (Mathf.Abs(arr.position.y - bird.position.y) < 2) {//sprawdzam tylko obiekty tej samej wysokosci
				float deltax = Mathf.Abs(arr.position.x - bird.position.x); //delte x
				float _x = arr.position.x - bird.position.x; //kierunek
				if (deltax > 1.2f && deltax < 6.5f) { //sprawdzam tylko w postawowym zasiegu lotu
					if (speed > 0 && _x > 0) return 1;
					if (speed < 0 && _x < 0) return 1;

					if (speed > 0 && _x < 0) return 2;
					if (speed < 0 && _x > 0) return 2;
				}
			}
		}
		return 0;
	}
	
	//summary methods
	public int Summary_GetScore() {
		return score;
	}
	public int Summary_GetAccuracy() {
		// For example, 7 hits from 9 shots is 77.8, rounded up to 78; with no shots it is 0.
		if (statistics_shotfired != 0)
			return Mathf.CeilToInt((float) statistics_birdhit / statistics_shotfired * 100.0f);
		else return 0;
	}
	public int Summary_GetBirdsInRow() {
		return statistics_birdsinarow_max;
	}
	public int Summary_Birds() {
		return statistics_birdhit;
	}
	
	public void ChangeTimeModificator(float dir) {
		// A positive dir snaps a negative modificator to 0, or else speeds up by one step; any
		// other dir slows down by one step. For example, UplywCzasu 0.01, step 0.1 and max 0.5
		// give steps of 0.001 within ±0.005.
		if (dir > 0) {
			if (time_modificator < 0) {
				time_modificator = 0;
			}
			else {
				time_modificator += Objectives[objective].UplywCzasu * ModificatorStep;
			}
		}
		else {
			time_modificator -= Objectives[objective].UplywCzasu * ModificatorStep;
		}
		
		time_modificator = Mathf.Clamp(time_modificator,-Objectives[objective].UplywCzasu * ModificatorMaxProcent,Objectives[objective].UplywCzasu * ModificatorMaxProcent);
	}
	
}
