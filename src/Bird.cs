/*
 * Pooled bird: Start computes a spawn band from the camera and deactivates the bird, and each
 * enable respawns it off a random side with random height, size, speed and facing, collider off
 * for the first second. While game_on and unhit, Update moves it by speed each frame, eases its
 * height toward a target re-picked on a timer, stops or speeds up when
 * TheGame.instance.isArrowNear reports an arrow, and flips texture-offset frames. OnTriggerEnter
 * sticks it to the arrow and scores it; restart events and leaving view deactivate it.
 */
using UnityEngine;

public class Bird : MonoBehaviour {

	public int BirdID;

	bool initialized = false;
	public float MinY;
	public float MaxY;
	public float SpeedMin;
	public float SpeedMax;
	public int Punkty;
	public int PioraID;
	public float TimerZmianyWysokosci;
	public float DeltaZmianyWysokosci;
	float timer_zmiany_wysokosci = 0;
	float y_zerowy;
	float y_target;
	float speed;
	float speed_org;
	float speed_fast;
	float speed_target;
	float MinX = -44f;
	float MaxX = -41f;
	public float HitWaga = 0.5f;
	bool trafiony = false;
	int frames_no = 4;
	int death_frame = 2;
	Transform orginal_parent;
	float anim_timer = 0;
	Vector3 scale_left;
	Vector3 scale_right;
	int frame = 0;
	float strach_timer=0;
	int strach_dir = 0;
	float org_volume;

	// Use this for initialization
	void Start () {
		gameObject.SetActiveRecursively(false);

		initialized = true;

		Vector3 mm = Camera.main.ViewportToWorldPoint(new Vector3(0f,0f, 41));

		// MaxX lies 3 below MinX, so spawns fall 3 to 6 units left of the bottom-left viewport
		// point at depth 41; e.g. mm.x = -40 gives x in [-46, -43].
		MinX = mm.x-3;
		MaxX = MinX-3;

		scale_left = transform.localScale;
		scale_right = transform.localScale;
		scale_right.x = -scale_right.x;

		org_volume = audio.volume;
	}

	void EnableColliderDelayed(){
		collider.enabled = true;
	}
	
	// On enable
	void OnEnable (){
		// Initialize bird in new position
		if (initialized){
			orginal_parent = gameObject.transform.parent;
			collider.enabled = false;

			// No trigger hits for the first second; OnDisable cancels the pending call if the bird
			// is disabled sooner.
			this.Invoke("EnableColliderDelayed",1f);

			Vector3 newpos = Vector3.zero;
			newpos.x = Random.Range(MinX, MaxX);
			newpos.y = Random.Range(MinY, MaxY);
			newpos.z = 0f;

			y_zerowy = newpos.y;
			y_target = newpos.y;
			speed = Random.Range(SpeedMin, SpeedMax);

			// Half the birds mirror to the right side, fly left and use the flipped scale.
			if (Random.value>0.5f){
				newpos.x = -newpos.x;
				speed = -speed;

				transform.localScale = scale_right * Random.Range(0.9f,1.1f);
			} else {
				transform.localScale = scale_left * Random.Range(0.9f,1.1f);
			}

			transform.position = newpos;
			trafiony = false;

			speed_org = speed;
			speed_target = speed;
			speed_fast = speed * 2f;

			transform.rotation = Quaternion.identity;

			// The timer is TimerZmianyWysokosci ±25%, e.g. 4 gives 3 to 5.
			timer_zmiany_wysokosci = TimerZmianyWysokosci + (Random.value-0.5f)*2f*TimerZmianyWysokosci*0.25f;
		}
		// Subscribed on every enable, even the first, and removed in OnDisable, so handlers don't
		// pile up.
		EventManaga.onNewGameButton += onRestart;
		EventManaga.onMainMenuButton += onRestart;
		EventManaga.onExitSummaryButton += onRestart;
	}
	
	// OnDisable
	void OnDisable() {
		if (initialized){
			gameObject.transform.parent = orginal_parent;

			if (trafiony == false){
				if (TheGame.instance.game_on){
					TheGame.instance.statistics_bird_escaped[BirdID]++;
				}
			}

			this.CancelInvoke("EnableColliderDelayed");
		}
		EventManaga.onNewGameButton -= onRestart;
		EventManaga.onMainMenuButton -= onRestart;
		EventManaga.onExitSummaryButton -= onRestart;
	}

	// Handler
	void onRestart ()
	{
		TheGame.instance.OnBirdHit(transform.position, Vector3.up, PioraID);
		gameObject.SetActiveRecursively(false);
	}

	// On Became invisible
	void OnBecameInvisible(){
		if (trafiony==false){
			gameObject.SetActiveRecursively(false);
		}
	}

	// Update is called once per frame
	void Update () {
		if (TheGame.instance.game_on && trafiony==false){
			//additional logic
			speed = Mathf.Lerp(speed, speed_target, 0.15f);
			Vector3 newpos = transform.position;
			newpos.x += speed;
			newpos.y = Mathf.Lerp(newpos.y, y_target, 0.005f);
			transform.position = newpos;

			int dir = TheGame.instance.isArrowNear(transform, speed);
			if (dir>0 && strach_timer<=0){
				// With no scare running, a code of 1 or 2 gives a 50% chance per frame to stop (1)
				// or double speed (2) for 0.5 s.
				if (Random.value>0.5f){
					strach_timer = 0.5f;
					if (dir==1){
						speed_target = 0f;
					}
					if (dir==2){
						speed_target = speed_fast;
					}
					// Feathers and sound fire only while strach_dir is 0, which the else branch
					// restores after the timer runs out.
					if (strach_dir==0){
						strach_dir = dir;
						TheGame.instance.OnBirdPuscPiora(transform.position, PioraID);
						audio.pitch = Random.Range(0.8f,1f);
						audio.Play();
					}
				}
			} else {
				if (strach_timer>0){
					strach_timer -= Time.smoothDeltaTime;

					if (strach_dir==1){
						Vector2 offset2 = renderer.material.GetTextureOffset("_MainTex");
						offset2.x = 1f/frames_no * 3;
						renderer.material.SetTextureOffset("_MainTex", offset2);
					}

					
				} else {
					speed_target = speed_org;
					strach_dir = 0;
				}
			}

			// Flapping alternates frames 0 and 1, advancing with distance flown; at speed 0.1 the
			// frame changes about every sixth frame.
			if (strach_timer<=0){
				//standardowa animacja - trzepotanie

				anim_timer += Mathf.Abs(speed);

				if (anim_timer>0.5f){
					anim_timer = 0;
					frame++;
					if (frame>=2){
						frame = 0;
					}


					Vector2 offset = renderer.material.GetTextureOffset("_MainTex");
					offset.x = 1f/frames_no * frame;
					renderer.material.SetTextureOffset("_MainTex", offset);
				}
			}

			//zmiana współrzędnej Y
			timer_zmiany_wysokosci -= Time.smoothDeltaTime;
			if (timer_zmiany_wysokosci<=0f){
				timer_zmiany_wysokosci = TimerZmianyWysokosci + Random.Range(-1f,1f)*TimerZmianyWysokosci*0.25f;
				

				if (Random.value>0.5f){
					y_target = y_zerowy+Random.Range(-1f,1f)*DeltaZmianyWysokosci;
				}
			}
		}
	}
	
	// Handle hit
	void OnTriggerEnter(Collider other){
		// Disable collider, so no double hits are possible
		collider.enabled = false;

		trafiony = true;

		gameObject.transform.parent = other.transform;

		Arrow ar = other.GetComponent<Arrow>();
		
		// With HitWaga 0.5 the arrow keeps 45–55% of its velocity, and that slowed direction goes
		// to OnBirdHit.
		other.rigidbody.velocity *= HitWaga * Random.Range(0.9f,1.1f);

		// Hit raises the arrow's trafila before it is read below, so the first bird on an arrow
		// scores Punkty×1, the second ×2, and so on.
		other.SendMessage("Hit");

		TheGame.instance.OnBirdHit(transform.position, other.rigidbody.velocity.normalized, PioraID);

		TheGame.instance.statistics_bird_hit[BirdID]++;

		Vector2 offset = renderer.material.GetTextureOffset("_MainTex");
		offset.x = 1f/frames_no * death_frame;
		renderer.material.SetTextureOffset("_MainTex", offset);

		//z strzałą rosną punkty
		int mul = 1;
		if (ar) {
			mul = ar.trafila;
		}

		// Update points
		TheGame.instance.AddPoints(Punkty*mul);

		audio.pitch = 1f;
		audio.volume = org_volume * Random.Range(0.8f,1.2f);
		audio.Play();

		TheGame.instance.statistics_birdsinarow++;
		if (TheGame.instance.statistics_birdsinarow>TheGame.instance.statistics_birdsinarow_max)
		{
			TheGame.instance.statistics_birdsinarow_max = TheGame.instance.statistics_birdsinarow;
		}

		TheGame.instance.statistics_combocounter += mul;
	}
}
