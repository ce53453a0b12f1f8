/*
 * Plays the open or close clip through the SoundScript and stops it after the clip's length; both
 * methods are coroutines and must be run with StartCoroutine. A missing close clip is skipped.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Stumps : MonoBehaviour {

	public AudioClip stumpsOpen;
	public AudioClip stumpsClose;
	SoundScript sound;

	public void Start(){
		sound = (SoundScript)GetComponent(typeof(SoundScript));
	}

	public IEnumerator SoundOpen(){
		sound.PlayInstantly(stumpsOpen, 0.5f);
		yield return new WaitForSeconds(stumpsOpen.length);
		sound.Stop();
	}

	public IEnumerator SoundClose(){
		if(stumpsClose != null){
			sound.PlayInstantly(stumpsClose, 0.5f);
			yield return new WaitForSeconds(stumpsClose.length);
			sound.Stop();
		}
	}
}
