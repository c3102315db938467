/*
 * Serializable mute flag and three volume levels. Init restores full volume, unmuted.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundVolume
{
	public bool Mute = false;
	public float BGM = 1;
	public float Voice = 1;
	public float SE = 1;

	public void Init()
	{
		BGM = 1;
		Voice = 1;
		SE = 1;
		Mute = false;
	}
}
