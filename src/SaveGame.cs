/*
 * Keeps a singleton with seven bird kill counters, loaded through SecurePrefs on wake and written
 * back when the component is disabled. Static properties read and write high scores through
 * SecurePrefs, and objective state through PlayerPrefs, on every access with no caching. The
 * instance kill properties touch only the in-memory array, so their changes are stored only when
 * Save runs.
 */
using UnityEngine;

public class SaveGame : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so the most recently woken component replaces any earlier one.
	/// </summary>
	static public SaveGame instance;

	/// <summary>
	/// Slots 0 to 5 hold the per-bird counts and slot 6 the total; the total is stored on its own,
	/// not summed from the others.
	/// </summary>
	int[] kill_counts;
	
	void Awake()
	{
		instance = this;
		
		kill_counts = new int[7];
		
		// Load fills the array allocated just above, so it must run after that allocation.
		Load ();
	}

	void OnDisable ()
	{
		// Unity also calls this when the component is destroyed, so the counters are written on
		// teardown too.
		Save ();
	}

	public void Load()
	{
		// A missing key reads as 0, so on a first run every counter starts at zero.
		kill_counts[0] = SecurePrefs.GetInt("Bird0Kills", 0);
		kill_counts[1] = SecurePrefs.GetInt("Bird1Kills", 0);
		kill_counts[2] = SecurePrefs.GetInt("Bird2Kills", 0);
		kill_counts[3] = SecurePrefs.GetInt("Bird3Kills", 0);
		kill_counts[4] = SecurePrefs.GetInt("Bird4Kills", 0);
		kill_counts[5] = SecurePrefs.GetInt("Bird5Kills", 0);
		kill_counts[6] = SecurePrefs.GetInt("TotalBirdKills", 0);
	}
	
	public void Save()
	{
		SecurePrefs.SetInt("Bird0Kills", kill_counts[0]);
		SecurePrefs.SetInt("Bird1Kills", kill_counts[1]);
		SecurePrefs.SetInt("Bird2Kills", kill_counts[2]);
		SecurePrefs.SetInt("Bird3Kills", kill_counts[3]);
		SecurePrefs.SetInt("Bird4Kills", kill_counts[4]);
		SecurePrefs.SetInt("Bird5Kills", kill_counts[5]);
		SecurePrefs.SetInt("TotalBirdKills", kill_counts[6]);
	}
	
	/// <summary>
	/// Each get and set goes straight to storage, so repeated reads repeat the lookup.
	/// </summary>
	static public int HighScore
	{
		get
		{
			return SecurePrefs.GetInt("HighScore",0);
		}
		set
		{
			SecurePrefs.SetInt("HighScore",value);
		}
	}
	
	static public int HighScoreBirdsInARow
	{
		get
		{
			return SecurePrefs.GetInt ("HighScoreBirdsInARow",0);
		}
		set
		{
			SecurePrefs.SetInt("HighScoreBirdsInARow",value);
		}
	}
	
	static public int HighScoreBirds
	{
		get
		{
			return SecurePrefs.GetInt ("HighScoreBirds",0);
		}
		set
		{
			SecurePrefs.SetInt ("HighScoreBirds",value);
		}
	}
	
	static public int HighScoreAccuracy
	{
		get
		{
			return SecurePrefs.GetInt ("HighScoreAccuracy",0);
		}
		set
		{
			SecurePrefs.SetInt ("HighScoreAccuracy",value);
		}
	}
	
	/// <summary>
	/// Objective and its statuses use PlayerPrefs rather than SecurePrefs, and unset keys read as
	/// 0.
	/// </summary>
	static public int Objective
	{
		get
		{
			return PlayerPrefs.GetInt("Objective",0);
		}
		set
		{
			 PlayerPrefs.SetInt("Objective",value);
		}
	}
	
	static public int Objectiv1Status
	{
		get
		{
			return PlayerPrefs.GetInt("Objectiv1Status",0);
		}
		set
		{
			PlayerPrefs.SetInt("Objectiv1Status",value);
		}
	}
	
	static public int Objectiv2Status
	{
		get
		{
			return PlayerPrefs.GetInt("Objectiv2Status",0);
		}
		set
		{
			PlayerPrefs.SetInt("Objectiv2Status",value);
		}
	}
	
	static public int Objectiv3Status
	{
		get
		{	
			return PlayerPrefs.GetInt("Objectiv3Status",0);
		}
		set
		{
			PlayerPrefs.SetInt("Objectiv3Status",value);
		}
	}
	
	
	public int Bird0Kills
	{
		get
		{
			return kill_counts[0];
		}
		set
		{
			kill_counts[0] = value;
		}
	}
	
	public int Bird1Kills
	{
		get
		{
			return kill_counts[1];
		}
		set
		{
			kill_counts[1] = value;
		}
	}
	
	public int Bird2Kills
	{
		get
		{
			return kill_counts[2];
		}
		set
		{
			kill_counts[2] = value;
		}
	}
	
	public int Bird3Kills
	{
		get
		{
			return kill_counts[3];
		}
		set
		{
			kill_counts[3] = value;
		}
	}
	
	public int Bird4Kills
	{
		get
		{
			return kill_counts[4];
		}
		set
		{
			kill_counts[4] = value;
		}
	}
	
	public int Bird5Kills
	{
		get
		{
			return kill_counts[5];
		}
		set
		{
			kill_counts[5] = value;
		}
	}
	
	public int TotalBirdKills
	{
		get
		{
			return kill_counts[6];
		}
		set
		{
			kill_counts[6] = value;
		}
	}
}
