/*
 * Plays effects by name on the manager's own GameObject. The first call for a name adds an
 * AudioSource holding a one-sample clip of that name; every call then sets loop and volume afresh
 * and plays.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One AudioSource per effect name, so effects can overlap.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
	private Dictionary<string, AudioSource> m_Effects = new Dictionary<string, AudioSource>();

	public void PlayEffect(string name, bool loop, float volume = 1f)
	{
		AudioSource source;
		if (!m_Effects.TryGetValue(name, out source))
		{
			source = gameObject.AddComponent<AudioSource>();
			source.clip = AudioClip.Create(name, 1, 1, 44100, false);
			m_Effects.Add(name, source);
		}
		source.loop = loop;
		source.volume = volume;
		source.Play();
	}
}
