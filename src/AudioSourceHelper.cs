/*
 * Caches the AudioSource of the object tagged MainAudioSource, and looks it up again whenever the
 * cached one reads as null, such as after it is destroyed.
 */
using UnityEngine;

static public class AudioSourceHelper
{
	static AudioSource mainAudio;
	static public AudioSource main
	{
		get
		{
			if (mainAudio == null)
			{
				mainAudio = GameObject.FindGameObjectWithTag("MainAudioSource").GetComponent<AudioSource>();
			}
			return mainAudio;
		}
	}
}
