/*
 * Plays a timed special move. Start caches the Animation, the SoundScript and both GunScripts,
 * waits one second, then runs StartLines. StartLines fades in the clip and sets both guns to state
 * 1 for four seconds, then back to 0. It then stops the sound, rewinds the default clip and
 * destroys the object.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class RoboBallSpecialMoveController : MonoBehaviour
{
	public GameObject gun1;
	public GameObject gun2;
	
	internal GunScript gun1Script;
	internal GunScript gun2Script;
	internal Animation anim;
	
	public AudioClip soundClip;
	internal SoundScript sound;
	
	public virtual IEnumerator Start()
	{
		anim = GetComponent<Animation>();
		
		sound = (SoundScript)(GetComponent(typeof(SoundScript)));
		
		gun1Script = (GunScript)(gun1.GetComponent(typeof(GunScript)));
		gun2Script = (GunScript)(gun2.GetComponent(typeof(GunScript)));
		
		yield return new WaitForSeconds(1f);
		StartCoroutine(StartLines());
	}
	
	public virtual IEnumerator StartLines()
	{
		StartCoroutine(sound.MusicFadeIn(soundClip, 0.75f));
		
		gun1Script.state = 1;
		gun2Script.state = 1;
		
		yield return new WaitForSeconds(4f);
		
		gun1Script.state = 0;
		gun2Script.state = 0;
		
		sound.Stop();
		
		yield return new WaitForSeconds(0.5f);
		
		string animationName;
		animationName = anim.clip.name;
		// Starting at time 1 with speed -1 plays the default clip backwards from its one-second
		// mark.
		anim[animationName].time = 1;
		anim[animationName].speed = -1;
		anim.Play();
		
		yield return new WaitForSeconds(1f);
		
		Destroy(gameObject);
	}
	
	public virtual void Main()
	{
	}
}
