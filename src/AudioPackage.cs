/*
 * Pairs one clip with base volume and pitch plus random amounts.
 */
using UnityEngine;

[System.Serializable]
public class AudioPackage
{
	public AudioClip theClip;
	public float baseVolume = 1f;
	public float volRandom = 0f;
	public float basePitch = 1f;
	public float pitchRandom = 0f;
}
