/*
 * Tests of the round's scoring, timing, objective, aim and menu rules, each started by Play with
 * its own save file and usually from the main menu or a running round. Most tests set fields on
 * the live round and check what its methods return, so the expected numbers double as worked
 * examples of each rule. The rest drive the game through drags, presses and waits, then read the
 * shown text, the live objects or the statistics. The assembly setting makes the tests run one at
 * a time, since they share the game's static state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class Rules : Play
{
	[Fact]
	public void TheComboIsTheMultiplierPlusTheCounterCappedAtEightTimesAndFeverDoublesPoints()
	{
		PlayerPrefs.SetInt("Objective", 1);
		Menu();
		// The expected values imply a base multiplier of 2 at objective 1: a counter of 3 gives 5,
		// and a counter of 100 is capped at 16, eight times 2.
		Round.statistics_combocounter = 3;
		Assert.Equal(5, Round.GetCombo());
		Round.statistics_combocounter = 100;
		Assert.Equal(16, Round.GetCombo());
		Round.statistics_combocounter = 0;
		// With the counter at 0 the combo is 2, so 10 points add 20; with fever on the next 10 add
		// 40, for a total of 60.
		Round.AddPoints(10);
		Assert.Equal(20, Round.Summary_GetScore());
		Round.fever_mode = true;
		Round.AddPoints(10);
		Assert.Equal(60, Round.Summary_GetScore());
	}

	[Fact]
	public void TheTimeModifierStepsByTheLevelsRateWithinItsBounds()
	{
		Menu();
		Round.ChangeTimeModificator(1);
		Assert.Equal(0.001f, Round.time_modificator, 5);
		for (int i = 0; i != 10; i++) Round.ChangeTimeModificator(1);
		Assert.Equal(0.005f, Round.time_modificator, 5);
		for (int i = 0; i != 20; i++) Round.ChangeTimeModificator(-1);
		Assert.Equal(-0.005f, Round.time_modificator, 5);
		// Each call steps by 0.001 up to 0.005 or down to -0.005; one step up from the lower bound
		// gives 0, not -0.004.
		Round.ChangeTimeModificator(1);
		Assert.Equal(0, Round.time_modificator);
	}

	[Fact]
	public void AnArrowLevelWithABirdAndInRangeLiesAheadOrBehindIt()
	{
		Menu();
		Transform bird = new GameObject("bird").transform, arrow = new GameObject("arrow").transform;
		Round.RegisterArrow(arrow);
		// Each case is the arrow's x, its y, the direction passed in and the expected result, with
		// the bird at the origin. A result of 1 means the arrow is on the side the direction
		// points to, and 2 means the other side. A distance of 7 or 1, or a height of 2.5, gives
		// 0.
		float[][] cases = { new float[] { 3, 0, 1, 1 }, new float[] { -3, 1, 1, 2 }, new float[] { -3, 0, -1, 1 }, new float[] { 3, 0, -1, 2 },
			new float[] { 7, 0, 1, 0 }, new float[] { 1, 0, 1, 0 }, new float[] { 3, 2.5f, 1, 0 } };
		foreach (float[] c in cases)
		{
			arrow.position = new Vector3(c[0], c[1], 0);
			Assert.Equal((int)c[3], Round.isArrowNear(bird, c[2]));
		}
		// Once unregistered, an arrow in range no longer counts.
		Round.UnregisterArrow(arrow);
		arrow.position = Vector3.right * 3;
		Assert.Equal(0, Round.isArrowNear(bird, 1));
	}

	[Fact]
	public void AccuracyRoundsUpAndIsZeroWithoutShots()
	{
		Menu();
		Assert.Equal(0, Round.Summary_GetAccuracy());
		Round.statistics_shotfired = 7;
		Round.statistics_birdhit = 3;
		// 3 hits out of 7 shots is 42.86 percent, rounded up to 43.
		Assert.Equal(43, Round.Summary_GetAccuracy());
	}

	[Fact]
	public void TheLevelAdvancesOnlyWithAllThreeObjectivesDoneAndALevelLeft()
	{
		SaveGame.Objectiv1Status = SaveGame.Objectiv2Status = SaveGame.Objectiv3Status = 1;
		Menu();
		// Statuses set before the boot do not advance the level, and its first goal still shows
		// unchecked.
		Assert.Equal(1, SaveGame.Objective);
		Assert.Contains("\"[ ] Score 20000 points\"", Shown);
		SaveGame.Objectiv1Status = SaveGame.Objectiv2Status = 1;
		Assert.False(Round.isObjectivesdDone());
		SaveGame.Objectiv3Status = 1;
		Assert.True(Round.isObjectivesdDone());
		Assert.Equal(2, Round.objective);
		Assert.Equal(0, SaveGame.Objectiv1Status);
		// At level 4, finishing all three objectives does not advance the level.
		SaveGame.Objective = 4;
		SaveGame.Objectiv1Status = SaveGame.Objectiv2Status = SaveGame.Objectiv3Status = 1;
		Assert.False(Round.isObjectivesdDone());
		Assert.Equal(4, SaveGame.Objective);
	}

	[Fact]
	public void SecurePrefsReadsAValueChangedOutsideTheGameAsTheDefault()
	{
		SecurePrefs.SetInt("HighScore", 500);
		Assert.Equal(500, SecurePrefs.GetInt("HighScore", 0));
		PlayerPrefs.SetInt("HighScore", 900);
		// A value written around SecurePrefs reads back as the default, not as 900 or 500.
		Assert.Equal(0, SecurePrefs.GetInt("HighScore", 0));
		Assert.Equal(-1, SecurePrefs.GetInt("Unknown", -1));
	}

	[Fact]
	public void TheAimKeepsTheDragsDirectionAndLengthOnTheGamePlane()
	{
		Menu();
		Strzalka aim = Find("Aim").GetComponent<Strzalka>();
		Engine.Pointer(400, 240, true);
		aim.UpdateStartPos();
		Engine.Pointer(430, 280, true);
		aim.UpdateEndPos();
		Assert.True(aim.renderer.enabled);
		aim.Release();
		Assert.False(aim.renderer.enabled);
		Assert.Equal(0.6f, aim.arrow_dir.x, 3);
		Assert.Equal(0.8f, aim.arrow_dir.y, 3);
		// A drag of 30 by 40 pixels gives the direction 0.6, 0.8 and a length of 50 pixels times
		// 2·41·tan 30° / 480, about 4.93.
		Assert.Equal(50 * 2 * 41 * Mathf.Tan(30 * Mathf.Deg2Rad) / 480, aim.arrow_len, 3);
	}

	[Fact]
	public void TheArrowsSpeedFollowsAShortDragsLength()
	{
		Begin();
		Do("drag 400 200 400 190");
		// A 10-pixel drag launches one arrow at a speed of 99, to within rounding.
		Assert.Equal(99, Engine.Live<Arrow>().Single().rigidbody.velocity.magnitude, 0);
	}

	[Fact]
	public void KontenerHandsOutItsItemsRoundRobin()
	{
		Menu();
		Kontener arrows = Find("Arrows").GetComponent<Kontener>();
		GameObject[] items = Enumerable.Range(0, 11).Select(i => arrows.GetItem()).ToArray();
		Assert.Equal(10, items.Take(10).Distinct().Count());
		// The first ten items are distinct and the eleventh is the first again, so this pool holds
		// ten.
		Assert.Same(items[0], items[10]);
	}

	[Fact]
	public void TheIntroIgnoresEarlyTapsAndEndsByItselfAfterThirtySeconds()
	{
		// The tap at 1 second is ignored. After 28.5 more seconds the round exists on its own.
		Do("wait 1", "tap 400 240", "wait 3");
		Assert.NotNull(Find("Intro"));
		Do("wait 28.5");
		Assert.True(TheGame.instance);
	}

	[Fact]
	public void TheMenuRefusesPauseNearNightAndPressesDuringALockout()
	{
		Begin();
		Round.game_time = 0.99f;
		Do("press Pause", "wait 0.5");
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain("[Resume]", Shown);
		// After a reboot with the same save, ExitDonate pressed 0.8 seconds after Donate is
		// ignored.
		Game.Boot(save);
		Menu();
		Do("press Donate", "wait 0.8", "press ExitDonate", "wait 1");
		Assert.Contains("\"Support the archer\"", Shown);
	}

	[Fact]
	public void TheHintWaitsTenSecondsAfterTheFirstLaunch()
	{
		PlayerPrefs.SetInt("FirstTime", 1);
		Begin();
		Do("wait 7");
		Assert.DoesNotContain("Drag back", Shown);
		Do("wait 2");
		Assert.Contains("Drag back", Shown);
	}

	[Fact]
	public void OnlyArrowsWithExactlyTwoBirdsExtendTheSkewerStreak()
	{
		Begin();
		Shoot(2);
		Shoot(2);
		// The waits let the arrows finish. Two arrows with two birds each make a streak of 2, and
		// one bird resets it.
		Do("wait 3");
		Assert.Equal(2, Round.statistics_kebabbirdsinarow);
		Shoot(1);
		Do("wait 3");
		Assert.Equal(0, Round.statistics_kebabbirdsinarow);
	}

	[Fact]
	public void BirdsClearedOutsideARoundNeitherScoreNorEscape()
	{
		Begin();
		Do("wait 4", "press Pause", "wait 1");
		int escaped = Round.statistics_bird_escaped.Sum();
		Assert.NotEmpty(Engine.Live<Bird>());
		Do("press MainMenu", "wait 1");
		Assert.Empty(Engine.Live<Bird>());
		Assert.Equal(escaped, Round.statistics_bird_escaped.Sum());
		Assert.Equal(0, Round.Summary_GetScore());
	}

	[Fact]
	public void ARoundWithoutRecordsShowsNoStickers()
	{
		Begin();
		while (Round.game_on) Game.Wait(1);
		Do("wait 12");
		Assert.Contains("\"Accuracy\"", Shown);
		Assert.DoesNotContain("record at", Shown);
	}
}
