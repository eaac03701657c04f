using UnityEngine;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Ints kept through PlayerPrefs with a check value beside each, so that a value changed outside the
/// game reads back as the default.
/// </summary>
public class SecurePrefs
{
	static string Check(string key, int value)
	{
		byte[] hash=MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(key+":"+value+":birds"));
		return System.BitConverter.ToString(hash).Replace("-","");
	}
	
	public static int GetInt(string key, int defaultValue)
	{
		int value=PlayerPrefs.GetInt(key, defaultValue);
		if(PlayerPrefs.GetString(key+"_check", "")!=Check(key, value))
		{
			return defaultValue;
		}
		return value;
	}
	
	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.SetString(key+"_check", Check(key, value));
	}
}
