/*
 * Pooled arrow: each later enable resets it and registers it with TheGame.instance, and Update
 * aims it along its velocity until it leaves the field or PumpkinHit stops it while falling; a
 * countdown then deactivates it. Bird triggers call Hit through SendMessage, and OnDisable
 * unregisters it and updates a streak from the final hit count.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {

	bool initialized = false;
	[HideInInspector]
	public int trafila = 0;
	bool na_ziemi = false;
	float czas_znikania = 0f;
	Transform orginal_parent;
	public ParticleEmitter rage;

	// Use this for initialization
	void Start () {
		// OnEnable already ran before Start with initialized false, so the reset is skipped on the
		// first activation and done only on later enables.
		gameObject.SetActiveRecursively(false);

		initialized = true;
	}
	
	// On enable
	void OnEnable (){
		if (initialized){
			orginal_parent = transform.parent;
			rigidbody.isKinematic = false;
			na_ziemi = false;

			trafila = 0;

			TheGame.instance.RegisterArrow(transform);

			if (TheGame.instance.fever_mode == true)
			{
				rage.emit = true;
			} else {
				rage.emit = false;
			}
		}
	}
	
	// OnDisable
	void OnDisable() {
		// Inform game about arrow
		TheGame.instance.UnregisterArrow(transform);

		if (orginal_parent!=null)
		{
			transform.parent = orginal_parent;
		}

		// Only an arrow that ended with exactly two hits extends the streak; 0, 1 or 3 hits reset
		// it.
		if (trafila == 2)
		{
			TheGame.instance.statistics_kebabbirdsinarow++;
		} else {
			TheGame.instance.statistics_kebabbirdsinarow = 0;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (na_ziemi==false){
			// Calculate arrow angle
			float f = 0f;
			// The z of up × velocity is -velocity.x, so this splits on direction: velocity (1,0)
			// gives 90° and (-1,0) gives 90-180 = -90°, turning the local down axis onto the
			// velocity.
			if (Vector3.Cross(Vector3.up, rigidbody.velocity).z < 0){
				f = Vector3.Angle(-Vector3.up, rigidbody.velocity);
			} else {
				f = Vector3.Angle(Vector3.up, rigidbody.velocity) - 180;
			}
			transform.rotation = Quaternion.AngleAxis(f, Vector3.forward);

			if (transform.position.y<-10 || transform.position.x<-45 || transform.position.x>45){
				rigidbody.isKinematic = true;

				na_ziemi = true;

				// An arrow that hit nothing resets the row and combo counters and the time
				// modificator.
				if (trafila==0)
				{
					TheGame.instance.statistics_birdsinarow = 0;
					TheGame.instance.statistics_combocounter = 0;

					TheGame.instance.ChangeTimeModificator(1f);
				}

				czas_znikania = 1f;
			}

		} else {
			czas_znikania -= Time.smoothDeltaTime;

			if (czas_znikania<=0.5f){
				Transform[] ts = gameObject.GetComponentsInChildren<Transform>();
				for(int i=0; i!=ts.Length;i++){
					ts[i].gameObject.SetActiveRecursively(false);
				}
			}

			if (czas_znikania<=0f){
				gameObject.SetActiveRecursively(false);
			}
		}
	}

	// Pumpkin hit
	public void PumpkinHit(){
		// Only a falling arrow is stopped, with a longer 4 s countdown; unlike leaving the field,
		// the time modificator is not reset.
		if (rigidbody.velocity.y<0f){
			rigidbody.isKinematic = true;

			na_ziemi = true;

			czas_znikania = 4f;

			if (trafila==0)
			{
				TheGame.instance.statistics_birdsinarow = 0;
				TheGame.instance.statistics_combocounter = 0;
			}
		}
	}

	// Hit
	void Hit(){
		trafila++;
		// A second or later hit in the same flight calls RunSzaszlyk with the running count.
		if (trafila>1){
			TheGame.instance.RunSzaszlyk(transform.position, trafila);
		}

		if (TheGame.instance.statistics_arrowmaxhit<trafila)
		{
			TheGame.instance.statistics_arrowmaxhit = trafila;
		} 

		if (rigidbody.velocity.y<0)
		{
			TheGame.instance.statistics_fallingarrowhitcount ++;
		}
	}
}
