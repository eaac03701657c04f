/*
 * Animates an end-of-round summary. Show resets four counters and starts a step sequence; each
 * step sets the next target from the game (score, accuracy, birds, birds in a row) and may reveal
 * a new-record sticker. Each frame the shown values ease toward their targets, tick sounds play as
 * whole numbers change, and the global rank label updates when the reported rank changes. Update
 * does nothing until Show is called.
 */
using UnityEngine;

public class SummaryMenu : MonoBehaviour
{
	public TextMesh Score;
	public TextMesh Accuracy;
	public TextMesh Birds;
	public TextMesh BirdsInRow;
	public TextMesh GlobalRank;
	public GameObject[] CountSound;
	public GameObject[] NewSticker;
	int sound_ind;
	int state;
	float timer;
	
	float[] value_current;
	float[] value_prev;
	float[] value_target;
	
	int delay;
	int rank_set;
	float audio_delay;
	
	void Start()
	{
		// A state of -1 means no step sequence is running; a delay of -1 keeps Update idle until
		// Show.
		state = -1;
		delay = -1;
		
		value_prev = new float[4];
		value_current = new float[4];
		value_target = new float[4];
		
		for(int i=0;i!=4;i++)
		{
				value_current[i] = 0;
				value_prev[i] = 0;
				value_target[i] = 0;
		}
	}
		
	public void Show ()
	{
		state = 0;
		timer = 1.0f;
		audio.Play();
		
		for(int i=0;i!=NewSticker.Length;i++)
		{
			if(NewSticker[i]!=null)NewSticker[i].SetActiveRecursively(false);
		}
		
		for(int i=0;i!=4;i++)
		{
				value_current[i] = 0;
				value_prev[i] = 0;
				value_target[i] = 0;
		}
	
		// Holds off the easing for one frame after Show.
		delay = 1;
	
		Score.text = "00000000";
		Accuracy.text = "0%";
		Birds.text = "0";
		BirdsInRow.text = "0";
	}
	
	void Update ()
	{
		if(delay<0)return;
		
		int rank_get = OpenFeintWrapper.instance.getMyRank();
		if(rank_set!=rank_get)
		{
			rank_set = rank_get;
			PlayerPrefs.SetInt ("GlobalRank",rank_set);
			GlobalRank.text = rank_set.ToString();
		}
		
		if(delay>0)
		{
			delay--;
		}
		else
		{
			delay = 0;
			
			for(int i=0;i!=value_current.Length;i++)
			{
					// Moves 10 percent toward the target each frame until the rounded-up values
					// match, so 0 toward 1000 gives 100, 190, 271.
					if(Mathf.CeilToInt(value_current[i])!=Mathf.CeilToInt(value_target[i]))
					{
						value_current[i] = Mathf.Lerp (value_current[i],value_target[i],0.1f);
					}
			}
			
			// Limits tick sounds to one per 0.1 seconds, cycling through CountSound and then
			// staying on the last entry.
			audio_delay-=Time.deltaTime;
			for(int i=0;i!=value_current.Length;i++)
			{
				if(Mathf.CeilToInt (value_prev[i])!=Mathf.CeilToInt(value_current[i]))
				{
					if(audio_delay<=0)
					{
						CountSound[sound_ind].audio.Play();
						audio_delay = 0.1f;
						sound_ind++;
						sound_ind = Mathf.Clamp (sound_ind,0,CountSound.Length-1);
					}
					// Updated even when the sound is held back, so skipped ticks are not played
					// later.
					value_prev[i] = value_current[i];
				}
			}
				
			Score.text = string.Format("{0:00000000}",Mathf.CeilToInt (value_current[0]));
			Accuracy.text = Mathf.CeilToInt(value_current[1]).ToString()+"%";
			Birds.text =  Mathf.CeilToInt ( value_current[2]).ToString();
			BirdsInRow.text = Mathf.CeilToInt(value_current[3]).ToString();
		}
		
		if(state>=0)
		{
			// Counts down per frame, not per second: the first step comes 34 frames after Show,
			// and later steps about 50 frames apart.
			timer-=0.03f;
			
			if(timer<=0)
			{
					timer = 1.5f;
					
					state++;
					
					if(state==1)
					{
						value_target[0] = TheGame.instance.Summary_GetScore ();
						Score.text = "00000000";
					}
					
					if(state==2)
					{
						value_target[1] = TheGame.instance.Summary_GetAccuracy();
						Accuracy.text = "0%";
						
						// The score record flag is read and reset here, so its sticker appears
						// once per flag.
						if(PlayerPrefs.GetInt("NewPointsHi",0)==1)
						{
							PlayerPrefs.SetInt ("NewPointsHi",0);
							if(NewSticker[0]!=null)
							{
								NewSticker[0].SetActiveRecursively(true);
								NewSticker[0].audio.Play();
							}
						}
					}
					
					if(state==3)
					{
						value_target[2] = TheGame.instance.Summary_Birds ();
						Birds.text = "0";
						
						// Accuracy records are compared and saved here, not signalled by a flag.
						if(TheGame.instance.Summary_GetAccuracy()>SaveGame.HighScoreAccuracy)
						{
							SaveGame.HighScoreAccuracy = TheGame.instance.Summary_GetAccuracy();
							if(NewSticker[1]!=null)
							{
								NewSticker[1].SetActiveRecursively(true);
								NewSticker[1].audio.Play();
							}
						}
					}
					
					if(state==4)
					{
						value_target[3] = TheGame.instance.Summary_GetBirdsInRow();
						BirdsInRow.text = "0";
						
						if(PlayerPrefs.GetInt("NewBirdssHi",0)==1)
						{
							PlayerPrefs.SetInt ("NewBirdssHi",0);
							if(NewSticker[2]!=null)
							{
								NewSticker[2].SetActiveRecursively(true);
								NewSticker[2].audio.Play();
							}
						}
					}
					
					// The last step ends the sequence, but easing continues because delay stays 0.
					if(state==5)
					{
						state = -1;
						
						if(PlayerPrefs.GetInt("NewBirdsRowsHi",0)==1)
						{
							PlayerPrefs.SetInt ("NewBirdsRowsHi",0);
							if(NewSticker[3]!=null)
							{
								NewSticker[3].SetActiveRecursively(true);
								NewSticker[3].audio.Play();
							}
						}
					}
			}
		}
	}
}
