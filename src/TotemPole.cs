/*
 * Plays the totem open clip only while the FieldZoneLauncher animation runs forward, or the close
 * clip only while it runs reversed, then stops the sound a quarter second early.
 */
using UnityEngine;
using System.Collections;

public class TotemPole : MonoBehaviour {
	public AudioClip totemOpen;
	public AudioClip totemClose;

	internal SoundScript sound;
	
	internal Animation anim;
	
	public void Start () {
		sound = GetComponent<SoundScript>();
		anim = GetComponent<Animation>();
	}
	
	public IEnumerator SoundOpen () {
		if(anim["FieldZoneLauncher"].speed == 1)
			sound.PlayInstantly(totemOpen, 0.5f);

		// For a 2 s clip the stop comes at 1.75 s, even if no clip played.
		yield return new WaitForSeconds(totemOpen.length - 0.25f);
		sound.Stop();
	}
	
	public IEnumerator SoundClose () {
		if(anim["FieldZoneLauncher"].speed == -1)
			sound.PlayInstantly(totemClose, 0.5f);
		yield return new WaitForSeconds(totemClose.length - 0.25f);
		sound.Stop();
	}
}
