/*
 * SetInt writes the key and value straight through to PlayerPrefs, unchanged.
 */
using UnityEngine;

public static class SecurityPlayerPrefs
{
	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}
}
