/*
 * Plays the launcher start clip and stops the SoundScript once the clip's length has passed.
 */
using UnityEngine;
using System.Collections;

public class RobotZoneLaunchers : MonoBehaviour {

	public AudioClip launcherStart;
	SoundScript sound;
	Animation anim;

	public void Start () {
		sound = (SoundScript)GetComponent (typeof(SoundScript));
		anim = gameObject.GetComponent<Animation> ();
	}

	/// <summary>
	/// This is a coroutine, so it must be started with StartCoroutine.
	/// </summary>
	public IEnumerator SoundOpen () {
		sound.PlayInstantly (launcherStart, 0.2f);
		yield return new WaitForSeconds (launcherStart.length);
		sound.Stop ();
	}
}
