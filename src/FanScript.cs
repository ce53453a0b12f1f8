using UnityEngine;
using System.Collections;

/// <summary>
/// State 0 is off and state 1 spins; state is set from outside, and each state's sound starts once
/// on the frame the state is entered.
/// </summary>
public class FanScript : MonoBehaviour {
	internal int state;

	public float speed;

	public AudioClip fanStart;
	public AudioClip fanSustain;
	public AudioClip fanStop;

	internal SoundScript sound;

	/// <summary>
	/// The intro flags are cleared crosswise, so each switch between 0 and 1 plays the matching
	/// sound once; state0Intro starts true so no stop sound plays at load.
	/// </summary>
	internal bool state0Intro;
	internal bool state1Intro;

	public void Awake(){
		//set the state to the off state
		state0Intro = true;
	}
	
	public void Start () {
		sound = GetComponent<SoundScript>();
	}
	
	public void Update () {
		switch (state) {
			case 0:
				//at the beginning when the fans are off
				if(!state0Intro){
					state0Intro = true;
					state1Intro = false;

					//play fan stop sound
					StartCoroutine(FanStop());
				}
			break;
			
			case 1:
				if(!state1Intro){
					state1Intro = true;
					state0Intro = false;

					//play fan start up sound
					StartCoroutine(FanStartUp());
				}

				//make the fans spin
				transform.Rotate(Vector3.right * speed * Time.deltaTime);
			break;
			
			case 2:
			break;
		}
	}

	public IEnumerator FanStartUp () {
		sound.PlayInstantly(fanStart, 0.5f);
		//wait till sound is done
		yield return new WaitForSeconds(fanStart.length);
		//a fan turned off meanwhile keeps its stop sound
		if(state != 1)
			yield break;
		//play sustain sound again and make it loop
		sound.ChangeLoop(true);
		sound.PlayInstantly(fanSustain, 0.25f);
	}

	public IEnumerator FanStop () {
		//stop sustain sound from looping
		sound.ChangeLoop(false);
		sound.PlayInstantly(fanStop, 0.5f);
		//wait till sound is done
		yield return new WaitForSeconds(fanStop.length);
		sound.Stop();
	}
}
