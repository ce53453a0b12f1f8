/*
 * Plays the launcher's open clip only while the IceZoneLaunchers animation runs forward, or its
 * close clip only while that animation runs in reverse, then stops the sound half a second before
 * the clip would end.
 */
using UnityEngine;
using System.Collections;

public class IceZoneLaunchers : MonoBehaviour {
	public AudioClip launcherStart;
	public AudioClip launcherEnd;

	internal SoundScript sound;
	
	internal Animation anim;
	
	public void Start () {
		sound = GetComponent<SoundScript>();
		anim = GetComponent<Animation>();
	}
	
	public IEnumerator SoundOpen () {
		if(anim["IceZoneLaunchers"].speed == 1)
			sound.PlayInstantly(launcherStart, 0.5f);
		// The wait and the stop happen even when the speed check skipped the clip.
		yield return new WaitForSeconds(launcherStart.length - 0.5f);
		sound.Stop();
	}
	
	public IEnumerator SoundClose () {
		if(anim["IceZoneLaunchers"].speed == -1)
			sound.PlayInstantly(launcherEnd, 0.5f);
		yield return new WaitForSeconds(launcherEnd.length - 0.5f);
		sound.Stop();
	}
}
