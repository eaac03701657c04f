using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>One test a job of ../shared/jobs.md, through the scenes as the start builds them.</summary>
public class Jobs : Play
{
	[Fact]
	public void J01_IntroFadesInWithTheJingleAndATapLoadsTheGame()
	{
		Do("wait 1");
		Assert.True(Find("Jingle").audio.isPlaying);
		Assert.True(Find("Fader").renderer.material.GetColor("_Color").a < 0.2f);
		Do("wait 12.9");
		Assert.DoesNotContain("tap to begin", Shown);
		Do("wait 0.2");
		Assert.Contains("\"tap to begin\"", Shown);
		Do("tap 400 240", "wait 1.9");
		Assert.Contains("Loading", Shown);
		Assert.False(TheGame.instance);
		Do("wait 0.2");
		Assert.True(TheGame.instance);
	}

	[Fact]
	public void J02_TheMainMenuSlidesInWithTheCurrentLevelsObjectivesAndMultiplier()
	{
		PlayerPrefs.SetInt("Objective", 1);
		PlayerPrefs.SetInt("Objectiv2Status", 1);
		Do("key Escape", "wait 2.5");
		Assert.DoesNotContain("[Play]", Shown);
		Do("wait 1.5");
		string s = Shown;
		Assert.Contains("\"[ ] Score 20000 points\"", s);
		Assert.Contains("\"[x] Shoot 20 birds in a row\"", s);
		Assert.Contains("\"[ ] Hit 30 birds with a falling arrow\"", s);
		Assert.Contains("\"Score multiplier x2\"", s);
	}

	[Fact]
	public void J03_PlayRewindsToDawnAndBirdsOfTheWaveFlyInFromBothSides()
	{
		Menu();
		Do("press Play", "wait 1.1");
		Assert.True(Round.Rooster.audio.isPlaying);
		Do("wait 0.5");
		Assert.Contains("\"GO!\"", Shown);
		Do("wait 3.5");
		Assert.True(Round.game_on);
		Assert.True(Round.game_time < 0.01f);
		string s = Shown;
		Assert.Contains("\"Score 0\"", s);
		Assert.Contains("[Pause]", s);
		Assert.Contains("\"Wave\"", s);
		Do("wait 12");
		Bird[] birds = Engine.Live<Bird>().ToArray();
		Assert.True(birds.Length >= 4);
		Assert.All(birds, b => Assert.InRange(b.BirdID, 0, 3));
		Assert.Contains(birds, b => b.transform.localScale.x < 0);
		Assert.Contains(birds, b => b.transform.localScale.x > 0);
	}

	[Fact]
	public void J04_ADragBendsThePumpkinAndFiresAPooledArrowOppositeIt()
	{
		Begin();
		Bowman bowman = Find("Pumpkin").GetComponent<Bowman>();
		Do("drag 400 200 420 150");
		Assert.NotEqual(0.5f, bowman.Gibanie["Gibanie Pupkina"].normalizedTime);
		Assert.NotEqual(0f, bowman.Bow.transform.rotation.z);
		Arrow a = Engine.Live<Arrow>().Single();
		Vector3 v = a.rigidbody.velocity;
		Assert.Equal(150, v.magnitude, 0);
		Assert.True(v.y > 0);
		Assert.Equal(-20f / 50f, v.x / v.y, 2);
		Assert.Equal("Arrows", a.transform.parent.name);
		for (int i = 0; i != 13; i++) Do("drag 400 200 420 150");
		int fired = Round.statistics_shotfired;
		Assert.True(fired < 14);
		Do("wait 4", "drag 400 200 420 150");
		Assert.Equal(fired + 1, Round.statistics_shotfired);
	}

	[Fact]
	public void J05_AHitScoresRidesTheArrowAndTwoBirdsShowTheSkewer()
	{
		Begin();
		Bird[] birds = Targets(2);
		Arrow a = Shoot(birds: birds);
		Assert.Equal(birds[0].Punkty + birds[1].Punkty * 2 * 2, Round.Summary_GetScore());
		Assert.All(birds, b => Assert.Same(a.transform, b.transform.parent));
		Assert.True(Round.HityPtaka[birds[1].PioraID].particleCount > 0);
		Assert.True(Round.Kebaby[0].particleCount > 0);
		Assert.Equal(2, Round.statistics_birdsinarow);
		Assert.Contains("\"Combo x4\"", Shown);
		Assert.True(Round.time_modificator < 0);
	}

	[Fact]
	public void J06_BirdsFlyTakeFrightAtANearbyArrowAndEscapeOffScreen()
	{
		Begin();
		Bird b = Targets(1)[0];
		Vector3 p = b.transform.position;
		Do("wait 0.5");
		Assert.NotEqual(p.x, b.transform.position.x);
		Do("drag 400 200 420 150");
		Arrow a = Engine.Live<Arrow>().Single();
		a.rigidbody.isKinematic = true;
		a.transform.position = b.transform.position + Vector3.right * (b.transform.position.x > p.x ? 3 : -3);
		Do("wait 0.5");
		Assert.True(b.audio.isPlaying);
		Assert.True(Round.HityPtaka[b.PioraID].particleCount > 0);
		p = b.transform.position;
		Do("wait 0.2");
		Assert.InRange(b.transform.position.x - p.x, -0.3f, 0.3f);
		a.transform.position = Vector3.right * 50;
		Do("wait 30");
		Assert.True(Round.statistics_bird_escaped.Sum() > 0);
	}

	[Fact]
	public void J07_AnArrowLeavingTheScreenUnhitResetsTheStreakAndSpeedsTheDayUp()
	{
		Begin();
		Shoot();
		Assert.Equal(1, Round.statistics_birdsinarow);
		Assert.True(Round.time_modificator < 0);
		Do("drag 400 200 420 150", "wait 1.5");
		Assert.Equal(0, Round.statistics_birdsinarow);
		Assert.Equal(0, Round.statistics_combocounter);
		Assert.Equal(0, Round.time_modificator);
		Do("drag 400 200 420 150", "wait 1.5");
		Assert.True(Round.time_modificator > 0);
	}

	[Fact]
	public void J08_AnArrowFallingOntoThePumpkinHeadSticksThere()
	{
		Begin();
		Do("drag 400 200 400 190", "wait 2.5");
		Arrow a = Engine.Live<Arrow>().Single();
		Assert.Equal("Pumpkin Head", a.transform.parent.name);
		Assert.True(a.rigidbody.isKinematic);
		Do("wait 2.5");
		Assert.True(a.gameObject.active);
		Do("wait 1.5");
		Assert.False(a.gameObject.active);
	}

	[Fact]
	public void J09_ShootingTheWavesBirdsStartsTheNextWaveWithItsPopup()
	{
		Begin();
		for (int i = 0; i != 5; i++) Shoot();
		Assert.Equal(1, Round.wave);
		Assert.Equal(7, Round.current_wave_birds_to_shoot);
		Do("wait 0.3");
		Assert.Contains("\"Wave\"", Shown);
		Assert.Contains("\"2\"", Shown);
		Round.wave = Round.Waves.Length - 1;
		Round.current_wave_birds_to_shoot = 1;
		Do("wait 1.5");
		Shoot();
		Do("wait 3.5");
		Assert.Equal(Round.Waves.Length - 1, Round.wave);
		Assert.True(Round.game_on);
	}

	[Fact]
	public void J10_EightQuickHitsStartTheFeverUntilATwoSecondGap()
	{
		Begin();
		Do("wait 14");
		for (int i = 0; i != 8; i++) { Shoot(); Do("wait 0.6"); }
		Assert.True(Round.fever_mode);
		Assert.True(Round.Fever[0].emit);
		string s = Shown;
		Assert.Contains(", rope 8", s);
		Assert.Contains(", rage pumpkin 1", s);
		Assert.False(Find("Fire").active);
		Assert.Contains("\"Combo x" + Round.GetCombo() * 2 + "\"", s);
		Shoot();
		Do("wait 0.5");
		Assert.Contains("\"Birds in a row\"", Shown);
		while (Round.statistics_fever_timer <= 5) { Shoot(); Do("wait 0.6"); }
		Do("wait 0.5");
		Assert.Contains("\"Fury\"", Shown);
		Do("wait 2.5");
		Assert.False(Round.fever_mode);
		Assert.False(Round.Fever[0].emit);
	}

	[Fact]
	public void J11_TheDayRunsAtTheLevelsRateWithMusicAndTheDogUntilNight()
	{
		Begin();
		float t = Round.game_time;
		Do("wait 10");
		Assert.Equal(0.1f, Round.game_time - t, 2);
		Assert.True(Round.MsxDay.audio.isPlaying);
		Assert.False(Round.MsxNight.audio.isPlaying);
		while (Round.game_time < 0.95f) Game.Wait(Engine.FrameTime);
		Assert.True(Round.DogSound.audio.isPlaying);
		Assert.True(Round.MsxNight.audio.isPlaying);
		Assert.False(Round.MsxDay.audio.isPlaying);
		Do("wait 6");
		Assert.False(Round.game_on);
		Assert.Contains("\"Accuracy\"", Shown);
	}

	[Fact]
	public void J12_TheHintShowsOnTheFirstLaunchAndHidesAfterTwoShots()
	{
		Menu();
		Do("press Play", "wait 5");
		Assert.DoesNotContain("Drag back", Shown);
		Do("wait 1");
		Assert.Contains("Drag back", Shown);
		Do("drag 400 200 420 150", "drag 400 200 420 150", "wait 0.5");
		Assert.DoesNotContain("Drag back", Shown);
	}

	[Fact]
	public void J13_PauseResumeNewGameAndMainMenuByButtonsAndEscape()
	{
		Begin();
		Do("press Pause", "wait 1");
		Assert.Contains("[Resume]", Shown);
		float t = Round.game_time;
		Do("wait 1");
		Assert.Equal(t, Round.game_time);
		Do("key Escape", "wait 1");
		Assert.True(Round.game_on);
		Assert.DoesNotContain("[Resume]", Shown);
		Do("key Escape", "wait 1");
		Assert.False(Round.game_on);
		Assert.Contains("[NewGame]", Shown);
		Do("press NewGame", "wait 6");
		Assert.True(Round.game_on);
		Assert.True(Round.game_time < 0.05f);
		Do("press Pause", "wait 1", "press MainMenu", "wait 2");
		Assert.False(Round.game_on);
		Assert.Contains("[Play]", Shown);
	}

	[Fact]
	public void J14_TheLastObjectiveAdvancesTheLevelThroughTheObjectivesDoneScreen()
	{
		PlayerPrefs.SetInt("Objectiv1Status", 1);
		PlayerPrefs.SetInt("Objectiv2Status", 1);
		Begin();
		for (int i = 0; i != 3; i++) Shoot(1, true);
		Do("wait 1.5");
		Assert.Contains("\"Hit 3 birds with a falling arrow\"", Shown);
		Assert.Equal(1, SaveGame.Objectiv3Status);
		while (Round.game_on) Game.Wait(1);
		Do("wait 4", "press ExitObjectivesDone");
		string s = Shown;
		Assert.Contains("\"Done: Shoot 50 birds\"", s);
		Assert.Contains("\"Score multiplier x1\"", s);
		Assert.True(Find("Objectives Tune(Clone)").audio.isPlaying);
		Do("wait 7");
		Assert.Contains("\"Score multiplier x2\"", Shown);
		Assert.Contains(", hero 1", Shown);
		Assert.Equal(1, SaveGame.Objective);
		Assert.Null(Find("Objective Sound(Clone)"));
		Do("press ExitObjectivesDone", "wait 2.5");
		Assert.Null(Find("Objectives Tune(Clone)"));
		Assert.Contains("\"Accuracy\"", Shown);
	}

	[Fact]
	public void J15_TheSummaryCountsUpTheRoundWithRecordStickersAndTheRank()
	{
		Begin();
		Shoot(2);
		Do("drag 400 200 420 150");
		while (Round.game_on) Game.Wait(1);
		Do("wait 2");
		Assert.Contains("\"0%\"", Shown);
		Do("wait 10");
		string s = Shown;
		Assert.Contains("\"" + Round.Summary_GetScore().ToString("00000000") + "\"", s);
		Assert.Contains("\"100%\"", s);
		Assert.Equal(4, Game.Show().Count(l => l.Contains("record at")));
		Assert.Contains("\"1\"", s);
	}

	[Fact]
	public void J16_KillsAndRecordsAreKeptAcrossRunsAndResetSaveClearsAll()
	{
		Begin();
		Bird[] b = Targets(1);
		Shoot(birds: b);
		while (Round.game_on) Game.Wait(1);
		Game.Boot(save);
		Menu();
		Assert.Equal(1, SecurePrefs.GetInt("Bird" + b[0].BirdID + "Kills", 0));
		Assert.Equal(1, SaveGame.instance.TotalBirdKills);
		Assert.Equal(b[0].Punkty, SaveGame.HighScore);
		typeof(TheGame).GetMethod("ResetSave", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Round, null);
		Assert.Empty(File.ReadAllLines(save));
	}

	[Fact]
	public void J17_TheOnlineServiceSignsInTakesAchievementsAndScoresAndShowsTheBoards()
	{
		SecurePrefs.SetInt("TotalBirdKills", 999);
		Do("key Escape", "wait 3.5");
		Assert.False(OpenFeintWrapper.instance.isAvailableAndAuthenticated());
		Do("wait 1");
		Assert.True(OpenFeintWrapper.instance.isAvailableAndAuthenticated());
		Do("press Play", "wait 6");
		Shoot();
		Assert.Contains("id.birds.ach.01", OpenFeintWrapper.instance.achievements);
		int score = Round.Summary_GetScore();
		while (Round.game_on) Game.Wait(1);
		Do("wait 1");
		Assert.Equal(score, OpenFeintWrapper.instance.scores["Birds.Leaderboard.Scores"]);
		Assert.Equal(1, OpenFeintWrapper.instance.scores["Birds.Leaderboard.BirdsInARow"]);
		Assert.Equal(1, OpenFeintWrapper.instance.scores["Birds.Leaderboard.Birds"]);
		Assert.Equal(1, OpenFeintWrapper.instance.getMyRank());
		Do("wait 3", "press ExitSummary", "wait 2");
		Assert.Contains("Birds.Leaderboard.Scores", Printed(() => Do("press Score")));
	}

	[Fact]
	public void J18_HelpOpensAtPageOneStopsAtTheEndsAndExitsByButtonOrEscape()
	{
		Menu();
		Do("press Help", "wait 1");
		Assert.Contains(", help page 0", Shown);
		Do("press HelpPrev", "press HelpNext", "press HelpNext", "press HelpNext");
		Assert.Contains(", help page 2", Shown);
		Do("press HelpPrev");
		Assert.Contains(", help page 1", Shown);
		Do("press HelpExit", "wait 1");
		Assert.Contains("[Play]", Shown);
		Do("press Help", "wait 1", "key Escape", "wait 1");
		Assert.Contains("[Play]", Shown);
		Assert.DoesNotContain("help page", Shown);
	}

	[Fact]
	public void J19_TheDonateScreenOpensAndCloses()
	{
		Menu();
		Do("press Donate", "wait 1.5");
		Assert.Contains("\"Support the archer\"", Shown);
		Assert.DoesNotContain("[Play]", Shown);
		Do("press Donate1", "press ExitDonate", "wait 1.5");
		Assert.Contains("[Play]", Shown);
		Assert.DoesNotContain("Support", Shown);
		Do("press Donate", "wait 1.5", "key Escape", "wait 1.5");
		Assert.False(Engine.quit);
		Assert.Contains("[Play]", Shown);
		Assert.DoesNotContain("Support", Shown);
	}

	[Fact]
	public void J20_LinksOpenTheirAddresses()
	{
		Menu();
		string printed = Printed(() => Do("press WebPage", "press Twitter", "press FaceBook", "press MoreGames"));
		Assert.Contains("open http://www.studio.example\n", printed);
		Assert.Contains("open http://twitter.com/#!/examplestudiogames", printed);
		Assert.Contains("open http://www.facebook.com/examplestudio.fan", printed);
		Assert.Contains("open http://www.studio.example/redirect/birds_android_market.html", printed);
	}

	[Fact]
	public void J21_EscapeOnTheMainMenuQuitsAndSaves()
	{
		Menu();
		SaveGame.instance.Bird3Kills = 7;
		Do("key Escape");
		Assert.True(Engine.quit);
		Assert.Contains("Bird3Kills\ti\t7", File.ReadAllText(save));
	}

	[Fact]
	public void J22_SceneryAndEffectsRun()
	{
		PlayerPrefs.SetInt("Objective", 2);
		Menu();
		Transform cloud = Find("Cloud").transform;
		float x = cloud.localPosition.x;
		Do("wait 1");
		Assert.Equal(x + 1.5f, cloud.localPosition.x, 1);
		Do("wait 40");
		Assert.True(cloud.localPosition.x < x);
		Assert.NotEqual(0, Find("Sky").GetComponent<MeshFilter>().sharedMesh.colors[60].b);
		Assert.Equal("pumpkin head 2", Find("Pumpkin Head").renderer.materials[0].GetTexture("_MainTex").name);
		Assert.Equal(20, Round.Fever[0].minEmission);
		Assert.Equal(1.11f, Find("Trees").transform.localScale.x);
		Round.OnBirdHit(Vector3.zero, Vector3.up, 0);
		Do("wait 0.1");
		Assert.Contains(Round.HityPtaka[0].particles, p => p.rotation != 0);
		Thread.Sleep(600);
		Do("wait 0.1");
		Assert.NotEqual("00 fps", Engine.Live<FrameRateManager>()[0].GetComponent<TextMesh>().text);
		Engine.Pointer(592, 252, true);
		Game.Wait(Engine.FrameTime);
		Assert.Contains("Highlight at 592 252", Shown);
		Do("tap 100 400", "wait 1");
		Assert.DoesNotContain("Highlight", Shown);
		Screen.width = 480;
		Screen.height = 320;
		Application.LoadLevel("Bird Game");
		Screen.width = 800;
		Screen.height = 480;
		Assert.Equal(8, Engine.Live<MenuCompensation>()[0].transform.localPosition.y);
	}
}
