/*
 * Gives each crowd member a random texture at start, then lets callers set every member's Crowd
 * state (2 for a brief cheer, 3 for a win, 4 for a loss). It also plays cheering or booing through
 * the SoundScript on the same object, fading in over 0.5 seconds and out after four seconds. Awake
 * must fetch that SoundScript before any sound coroutine runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CrowdManager : MonoBehaviour {
	public GameObject[] crowd;
	public Texture[] textures;
	int randomTexture;

	public AudioClip cheering;
	public AudioClip booing;
	SoundScript crowdSound;

	// Use this for initialization
	public virtual void Awake() {

		crowdSound = ((SoundScript)(GetComponent(typeof(SoundScript))));
	}

	public virtual void Start() {
		for (int i = 0; i < crowd.Length; i++) {
			// The integer overload of Range excludes the maximum, so three textures give indices 0
			// to 2.
			randomTexture = UnityEngine.Random.Range(0,textures.Length);
			crowd[i].GetComponent<Renderer>().material.mainTexture = textures[randomTexture];
		}
	}

public virtual IEnumerator BriefCheering() {
//1. start cheering
if ( crowdSound != null ) {
// Fading runs as its own coroutine, so the states below change without waiting for it.
StartCoroutine(crowdSound.MusicFadeIn(cheering, 0.5f));
}

//2. set state to cheering
for ( int i = 0; i < crowd.Length; i++) {
((Crowd)crowd[i].GetComponent(typeof(Crowd))).state = 2;
  }
//3. wait
yield return new WaitForSeconds(4);

//4. fade out cheering
if ( crowdSound != null ) {
// Crowd states stay at 2 afterwards; nothing here resets them.
StartCoroutine(crowdSound.MusicFadeOut());
}
}

	public virtual void  Win() {
		for (int i = 0; i < crowd.Length; i++) {
			((Crowd)crowd[i].GetComponent(typeof(Crowd))).state = 3;
			
		}
	}

	public virtual void  Lose() {
		for (int i = 0; i < crowd.Length; i++) {
			((Crowd)crowd[i].GetComponent(typeof(Crowd))).state = 4;
			
		}
	}

	public virtual IEnumerator  WinCheer() {
		StartCoroutine(crowdSound.MusicFadeIn(cheering,0.5f));
		yield return new WaitForSeconds(4);
		StartCoroutine(crowdSound.MusicFadeOut());
	}

	public virtual IEnumerator  LoseBoo() {
		StartCoroutine(crowdSound.MusicFadeIn(booing,0.5f));
		yield return new WaitForSeconds(4);
		StartCoroutine(crowdSound.MusicFadeOut());
	}

}
