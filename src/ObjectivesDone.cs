/*
 * Plays a timed reveal when the objectives-completed panel is shown. The finished objective set
 * appears line by line, then the score multiplier and hero image switch to the current
 * objective's. state is the step counter, and Update advances it whenever timer runs out. A state
 * of -1 means idle, which GameMenu checks before leaving this panel.
 */
using UnityEngine;

public class ObjectivesDone : MonoBehaviour
{
	public GameObject Hero;
	public TextMesh ScoreMul;
	public TextMesh[] Objectives;
	string [] org_objectives_text;
	string org_score;
	public ParticleEmitter ScoreEmiter;
	public ParticleEmitter HeroEmiter;
	public Texture2D[] Heros;
	
	public AnimationCurve ScorePodmianaAnim;
	public AnimationCurve HeroPodmianaAnim;
	public GameObject ObjectiveSound;
	public GameObject ParticlesSound;
	
	public GameObject Tune;
	GameObject tune_instance;
	
	[HideInInspector]
	public int state=0;
	float timer;
	
	float podmiana_timer1=0f;
	float podmiana_timer2=0f;
	
	Vector3 org_hero_pos;
	
	void Start ()
	{
		// Idle until Show. The text templates are captured here, before Show overwrites them.
		state=-1;
		
		org_objectives_text=new string[Objectives.Length];
		for(int i=0; i!=Objectives.Length; i++)
		{
			org_objectives_text[i]=Objectives[i].text;
		}
		org_score=ScoreMul.text;
	}
	
	public void Show()
	{
		state=0;	// start animation
		timer=3f;
		
		// Shows the objective set before TheGame's current one, clamped to index 0.
		int o=TheGame.instance.objective-1;
		if(o<0) o=0;
		
		ScoreMul.text=string.Format(org_score, TheGame.instance.Objectives[o].ScoreMultiplier);
		
		
		Hero.renderer.material.SetTexture ("_MainTex", Heros[o]);
			
		Objectives[0].text=string.Format(org_objectives_text[0],TheGame.instance.Objectives[o].Objective1);
		Objectives[1].text=string.Format(org_objectives_text[1],TheGame.instance.Objectives[o].Objective2);
		Objectives[2].text=string.Format(org_objectives_text[2],TheGame.instance.Objectives[o].Objective3);
		
		
		// The objective lines stay hidden until Update reveals them one by one.
		Objectives[0].gameObject.SetActiveRecursively(false);
		Objectives[1].gameObject.SetActiveRecursively(false);
		Objectives[2].gameObject.SetActiveRecursively(false);
		
		podmiana_timer1=0f;
		podmiana_timer2=0f;
		
		audio.Play();
		tune_instance=(GameObject)Instantiate(Tune);
	}
	
	public void Hide()
	{
		tune_instance.SendMessage("StopIt");
	}
	
	void Update ()
	{
		if(state>=0)
		{
			timer-=Time.deltaTime;
			if(timer <=0f)
			{
				// From Show, the steps run 3, 0.8, 0.8, 1.6, 1.3 and 3 seconds apart, so the panel
				// is idle again about 10.5 seconds later.
				state++;
				if(state==1)
				{
					Objectives[0].gameObject.SetActiveRecursively(true);
					Instantiate(ObjectiveSound);
					timer=0.8f;
				}
				if(state==2)
				{
					Objectives[1].gameObject.SetActiveRecursively(true);
					Instantiate(ObjectiveSound);
					timer=0.8f;
				}
				if(state==3)
				{
					Objectives[2].gameObject.SetActiveRecursively(true);
					Instantiate(ObjectiveSound);
					timer=1.6f;
				}
				if(state==4)
				{
					ScoreEmiter.Emit();
					// The multiplier text switches to the current objective half a second after
					// the particle burst.
					Invoke("UpdateScore", 0.5f);
					Instantiate(ParticlesSound);
					timer=1.3f;
				}
				if(state==5)
				{
					HeroEmiter.Emit();
					Invoke("UpdateHero", 0.7f);
					Instantiate(ParticlesSound);
					timer=3f;
				}
				if(state==6)
				{
					state=-1;
				}
			}
		}
		
		if(state==4)
		{
			if(podmiana_timer1 < 1f)
			{
				// The scale curve is sampled over half a second.
				podmiana_timer1 += Time.deltaTime*2f;
				ScoreMul.gameObject.transform.localScale=Vector3.one * ScorePodmianaAnim.Evaluate(podmiana_timer1);
			}
			
			// Recorded every frame of step 4, so step 5 lowers the hero from where it stood, by 10
			// units times the curve.
			org_hero_pos=Hero.transform.localPosition;
			
		}
		if(state==5)
		{
			if(podmiana_timer2 < 1f)
			{
				podmiana_timer2 += Time.deltaTime;
				Hero.transform.localPosition=org_hero_pos + -Vector3.up*10 * HeroPodmianaAnim.Evaluate(podmiana_timer2);
			}
		}
	}
	
	void UpdateScore()
	{
		int o=TheGame.instance.objective;
		ScoreMul.text=string.Format(org_score, TheGame.instance.Objectives[o].ScoreMultiplier);
	}
	
	void UpdateHero()
	{
		int o=TheGame.instance.objective;
		
		Hero.renderer.material.SetTexture ("_MainTex", Heros[o]);
	}
}
