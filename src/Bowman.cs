/*
 * Turns a mouse drag into an aimed bow shot and drives the archer's and bow's animations from it.
 * While the game is on, a press and drag through WskaznikKierunku sets target values for the body
 * angle (gibniecie), the draw (naciagniecie) and the bow bend (napiecie), and release fires a
 * pooled arrow from Strzaly. Every frame, each current value eases 40% of the way toward its
 * target and is written into a paused animation's normalizedTime. Shared energy limits firing: it
 * refills slowly, resets to 1 on the play event, and each shot costs 0.18.
 */
using System;
using UnityEngine;

/**
 * To niby łuk ale coś go zaczynam nazywać bowman
 * 
 * */
public class Bowman : MonoBehaviour {

	public Strzalka WskaznikKierunku;
	public Kontener Strzaly;
	public GameObject BowArrow;
	/// <summary>
	/// Kept between frames so the aim eases toward the drag direction, clamped to 10–170 degrees.
	/// </summary>
	private float shoot_angle;
	private float tutorial_timer;
	private float energy;
	public Animation Gibanie;
	public GameObject Bow;
	private float gibniecie;
	private float gibniecie_target;
	private float naciagniecie;
	private float naciagniecie_target;
	private float napiecie;
	private float napiecie_target;
	/// <summary>
	/// Holds the aim targets for 0.2 s after the last long-enough drag frame, then Update returns
	/// them to rest (0.5 and 0).
	/// </summary>
	private float gibniecie_zero_timer;
	// Use this for initialization
	void Start () {
		// Each animation is played at zero speed so its pose is set only by the normalizedTime
		// written in Update.
		Gibanie.Play("Gibanie Pupkina");
		Gibanie["Gibanie Pupkina"].blendMode = AnimationBlendMode.Blend;
		Gibanie["Gibanie Pupkina"].weight = 1.0f;
		Gibanie["Gibanie Pupkina"].layer = 1;
		Gibanie["Gibanie Pupkina"].normalizedSpeed = 0f;
		Gibanie["Gibanie Pupkina"].normalizedTime = 0.5f;
		gibniecie = 0.5f;
		gibniecie_target = 0.5f;
		Gibanie.Play("Naciaganie Luku");
		Gibanie["Naciaganie Luku"].blendMode = AnimationBlendMode.Blend;
		Gibanie["Naciaganie Luku"].layer = 4;
		Gibanie["Naciaganie Luku"].normalizedSpeed = 0f;
		Gibanie["Naciaganie Luku"].normalizedTime = 0.0f;

		Bow.animation.Play("Default Take");
		Bow.animation["Default Take"].wrapMode = WrapMode.PingPong;
		Bow.animation["Default Take"].normalizedSpeed = 0f;
		Bow.animation["Default Take"].normalizedTime = 0.0f;

		BowArrow.renderer.enabled = false;
	}

	void OnEnable()
	{
		EventManaga.onPlayButton += onPlayButton;
	}
	void OnDisable()
	{
		EventManaga.onPlayButton -= onPlayButton;
	}
	void onPlayButton()
	{
		energy = 1.0f;
	}
	
	// Update is called once per frame
	void Update () {

		if(TheGame.instance.game_on)
		{
			if(gibniecie_zero_timer > 0)
			{
				gibniecie_zero_timer -= Time.deltaTime;
			}
			else
			{
				gibniecie_target = 0.5f;
				naciagniecie_target = 0.0f;
			}

			napiecie_target = 0f;
			// Refills 0.007 per frame, so going from 0 to 1 takes about 143 frames. The clamp also
			// lifts energy back to 0 after a shot has pushed it negative.
			energy += 0.007f;
			energy = Mathf.Clamp01(energy);

			// Presses, drags and releases are all ignored while energy is 0.1 or less.
			if(energy > 0.1f)
			{

				if(Input.GetMouseButtonDown(0))
				{
					WskaznikKierunku.UpdateStartPos();
				}
				if(Input.GetMouseButton(0))
		    	{
					WskaznikKierunku.UpdateEndPos();
					// Drags of length 0.5 or less change neither the aim nor the visible nocked
					// arrow.
					if(WskaznikKierunku.arrow_len > 0.5f)
					{
						BowArrow.renderer.enabled = true;
						float target_angle = Vector3.Angle(Vector3.right, WskaznikKierunku.arrow_dir);
						shoot_angle = Mathf.Lerp(shoot_angle, target_angle, 0.4f);
						shoot_angle = Mathf.Clamp(shoot_angle, 10f, 170f);
						// Maps 10–170 degrees onto 0–1, for example 90 degrees gives 80/160 = 0.5.
						gibniecie_target = ((shoot_angle - 10f) / 160f);
						// Drag length is clamped to 1.5–6 and scaled to 0–1, for example length 3
						// gives 1.5/4.5 ≈ 0.33. The bow bend target is then 1.5 times this, so it
						// spans 0–1.5.
						naciagniecie_target = (Mathf.Clamp(WskaznikKierunku.arrow_len, 1.5f, 6f) - 1.5f) / 4.5f;
						napiecie_target = naciagniecie_target * 1.5f;
						gibniecie_zero_timer = 0.2f;
						Bow.transform.rotation = Quaternion.AngleAxis(270f+shoot_angle, -Vector3.forward);
					}
				}
				if(Input.GetMouseButtonUp(0))
				{
					WskaznikKierunku.Release();
					ShotArrow();
					tutorial_timer = 0;
				}
			}
		}
		// Adds a lean of up to 0.3 × draw, away from 0.5. Sign returns -1 for zero, so at a rest
		// target of 0.5 the lean goes downward. This easing runs even when the game is off.
		gibniecie = Mathf.Lerp(gibniecie, gibniecie_target+0.3f*naciagniecie*Sign(gibniecie_target-0.5f), 0.4f);
		// The value is inverted before it is written, so gibniecie 0 shows the animation's end
		// frame.
		Gibanie["Gibanie Pupkina"].normalizedTime =	1 -  gibniecie;
		naciagniecie = Mathf.Lerp(naciagniecie, naciagniecie_target, 0.4f);
		Gibanie["Naciaganie Luku"].normalizedTime =	naciagniecie;
		napiecie = Mathf.Lerp(napiecie, napiecie_target, 0.40f);
		Bow.animation["Default Take"].normalizedTime	= napiecie;
	}

	/// <summary>
	/// Never returns 0: zero and negative values give -1.
	/// </summary>
	float Sign(float value)
	{
		if (value> 0) return 1;
		return -1;
	}

	void ShotArrow()
	{
		// A release with a drag of 0.1 or shorter fires nothing and costs no energy.
		if(WskaznikKierunku.arrow_len > 0.1f)
		{
			TheGame.instance.statistics_shotfired++;
			GameObject shotArrow = Strzaly.GetItem();
			shotArrow.transform.position = transform.position + Vector3.forward * 1f;
			shotArrow.SetActiveRecursively(true);
			// Speed is Lerp(50, 150, len × energy / 2), with the factor clamped to 0–1. For
			// example, length 1 at full energy gives 0.5, so speed 100. Lengths of 2 or more at
			// full energy give 150. The arrow flies opposite to the drag direction.
			shotArrow.rigidbody.velocity = (-WskaznikKierunku.arrow_dir * Mathf.Lerp(50, 150, (WskaznikKierunku.arrow_len * energy) / 2f));

			audio.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
			audio.volume = UnityEngine.Random.Range(0.9f, 1f);
			audio.Play();

			energy -= 0.18f;
			BowArrow.renderer.enabled = false;
		}
	}
}
