/*
 * Fades the shockwave's material alpha by speed per second every frame, and seven seconds after
 * Start begins fading out the SoundScript audio on the same object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class NeutraliserShockwave : MonoBehaviour {
	public GameObject shockwave;
	public float speed;
	Renderer rend;
	SoundScript sound;
	
	public void Start () {
		sound = (SoundScript)GetComponent(typeof(SoundScript));
		rend = shockwave.GetComponent<Renderer>();
		StartCoroutine(soundFade());
	}

	public void Update () {
		Color newColor = rend.material.color;
		newColor.a = newColor.a - speed * Time.deltaTime;
		rend.material.color = newColor;
	}
	
	public IEnumerator soundFade(){
		yield return new WaitForSeconds(7);
		StartCoroutine(sound.MusicFadeOut());
	}
}
