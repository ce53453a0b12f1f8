/*
 * Wraps the object's AudioSource for play, stop, loop, mute, volume fades and pitch changes. When
 * the SoundEffects preference is 0, Awake destroys the source and sets musicOff, and every method
 * then returns early; DeleteAudio and AddAudio switch the same state at runtime.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class SoundScript : MonoBehaviour {

	public float musicFadeRate;
	public float musicPitchRate;
	AudioSource music;

	public bool fadeInStart;
	public bool instantStart;
	public float startVolume;
	public bool startLoop;
	public AudioClip startClip;
	bool musicOff;


	public void Awake(){
		music = GetComponent<AudioSource>();
		if(PlayerPrefs.GetInt("SoundEffects", 1) == 0){
			Destroy(music);
			musicOff = true;
		}
		else 
			musicOff = false;
	}

	public void Start(){
		if(fadeInStart == true){
			StartCoroutine(MusicFadeIn(startClip, startVolume));
		}
		if(instantStart == true){
			PlayInstantly(startClip, startVolume);
		}
		ChangeLoop(startLoop);

	}

	public void DeleteAudio(){
		Destroy(music);
		musicOff = true;
	}

	public void AddAudio(){
		music = gameObject.AddComponent<AudioSource>();
		musicOff = false;
	}

	public void Mute(bool mute){
		if(musicOff == true)
			return;
		music.mute = mute;
	}
	
	public IEnumerator MusicFadeIn(AudioClip newClip, float fullVolume){
		if(musicOff == true)
			yield break;
		if(newClip != null)
			music.clip = newClip;
		music.volume = 0.0f;
		music.Play();
		// Lerp by musicFadeRate * deltaTime closes a fixed fraction of the gap each frame, so the
		// loop stops within 0.1 of the target and then snaps to it; with fraction 0.1 and target
		// 1, volume runs 0, 0.1, 0.19, 0.271 and so on.
		while (music.volume < (fullVolume - 0.1f)){
			music.volume = Mathf.Lerp (music.volume, fullVolume, musicFadeRate * Time.deltaTime);
			yield return null;
		}
		music.volume = fullVolume;
	}
	
	public IEnumerator MusicFadeOut(){
		if(musicOff == true)
			yield break;
		while (music.volume > 0.1f){
			music.volume = Mathf.Lerp (music.volume, 0.0f, musicFadeRate * Time.deltaTime);
			yield return null;
		}
		music.volume = 0.0f;
		music.Stop();
	}
	
	/// <summary>
	/// Passing null for newVolume keeps the current volume; any other value goes through
	/// Convert.ToSingle, and a null clip replays the current one.
	/// </summary>
	public void PlayInstantly(AudioClip newClip, System.Object newVolume){
		if(musicOff == true)
			return;
		music.Stop();
		if(newClip != null)
			music.clip = newClip;
		if(newVolume != null)
			music.volume = Convert.ToSingle(newVolume);
		music.Play();
	}

	public void ChangeLoop(bool loop){
		if(musicOff == true)
			return;
		music.loop = loop;
	}

	public void Stop(){
		if(musicOff == true)
			return;
		music.Stop();
	}

	/// <summary>
	/// type picks the mode: Increase eases up by incrementAmount, Decrease subtracts it at once,
	/// Change eases toward incrementAmount as an absolute pitch in either direction, Instant sets
	/// it directly; any other string does nothing.
	/// </summary>
	public IEnumerator ChangePitch(float incrementAmount, string type){
		if(musicOff == true)
			yield break;
		if(type == "Increase"){
			float targetPitch = music.pitch + incrementAmount;
			while (music.pitch < (targetPitch - 0.01f)){
				music.pitch = Mathf.Lerp (music.pitch, targetPitch, musicPitchRate * Time.deltaTime);
				yield return null;
			}
			music.pitch = targetPitch;
		}
		else if(type == "Decrease"){
			music.pitch = music.pitch - incrementAmount;
		}
		else if(type == "Change"){
			if(music.pitch < incrementAmount){
				while (music.pitch < (incrementAmount - 0.01f)){
					music.pitch = Mathf.Lerp (music.pitch, incrementAmount, musicPitchRate * Time.deltaTime);
					yield return null;
				}
				music.pitch = incrementAmount;
			}
			else if(music.pitch > incrementAmount){
				while (music.pitch > (incrementAmount + 0.01f)){
					music.pitch = Mathf.Lerp (music.pitch, incrementAmount, musicPitchRate * Time.deltaTime);
					yield return null;
				}
				music.pitch = incrementAmount;
			}
		}
		else if(type == "Instant"){
			music.pitch = incrementAmount;
		}
	}
}
