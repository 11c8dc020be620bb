/*
 * Serializable sound settings: BGM, voice and SE levels default to 1 and mute to off, and Init
 * puts those defaults back.
 */
using System;

[Serializable()]
public class SoundVolume
{
	//=========================[Mute setting]=========================//
	public bool Mute;

	//=========================[Volume setting]=========================//
	public float BGM = 1f;
	public float Voice = 1f;
	public float SE = 1f;

	public void Init()
	{
		BGM = 1f;
		Voice = 1f;
		SE = 1f;
		Mute = false;
	}
}
