using UnityEngine;
using System.Collections;

public class IceZoneEnvironmentMove : MonoBehaviour {
	/// <summary>
	/// Exactly three entries are expected; LateUpdate reads indices 0 to 2.
	/// </summary>
	public GameObject[] iceburgs;
	
	internal float iceburg1RandomXPosition;
	internal float iceburg1RandomZPosition;
	
	internal float iceburg2RandomXPosition;
	internal float iceburg2RandomZPosition;
	
	internal float iceburg3RandomXPosition;
	internal float iceburg3RandomZPosition;
	
	internal CameraShake cameraShake;
	
	internal float timer;
	internal float timerLength;
	
	public AudioClip iceberg;
	internal SoundScript sound;
	
	public void Awake () {
		// Integer ranges give x from -4 to 3 and z from -5 to 4 in whole units.
		iceburg1RandomXPosition = Random.Range(-4,4);
		iceburg1RandomZPosition = Random.Range(-5,5);
		
		iceburg2RandomXPosition = Random.Range(-4,4);
		iceburg2RandomZPosition = Random.Range(-5,5);
		
		iceburg3RandomXPosition = Random.Range(-4,4);
		iceburg3RandomZPosition = Random.Range(-5,5);
		
		//the iceberg does move but for a timer variable to work the movement must be measured, it can't be "distance"
		timerLength = 5;
		
		sound = GetComponent<SoundScript>();
	}

	public void Start () {
		cameraShake = GameObject.Find("Main Camera").GetComponent<CameraShake>();
		
		//make the camera violently shake for the timer amount to simulate
		//an earthquake
		StartCoroutine(Shake());
	}
	
	/// <summary>
	/// Each frame x and z are forced back to the values picked in Awake while y is left free, so
	/// any other motion only moves an iceberg vertically.
	/// </summary>
	public void LateUpdate () {
		iceburgs[0].transform.position = new Vector3 (iceburg1RandomXPosition, iceburgs[0].transform.position.y, iceburg1RandomZPosition);
		iceburgs[1].transform.position = new Vector3 (iceburg2RandomXPosition, iceburgs[1].transform.position.y, iceburg2RandomZPosition);
		iceburgs[2].transform.position = new Vector3 (iceburg3RandomXPosition, iceburgs[2].transform.position.y, iceburg3RandomZPosition);			
	}
	
	public IEnumerator Shake () {
		//shake the camera for the timer's length, once this is true
		//the timer ends and it will stop shaking, make sure that
		//it isn't lost and shakes forever by having this corountine
		//in here instead of Update
		timer = timerLength + Time.time;
		while(timer > Time.time){
			//give a little to big shake to the camera to make it look like an earthquake
			cameraShake.Shake(8);
			// Yielding null shakes once per frame until the end time passes.
			yield return null;
		}
	}
	
	public void IcebergSound () {
		//play iceberg sound by not repeating it
		sound.ChangeLoop(false);
		//play the sound
		sound.PlayInstantly(iceberg, 0.15f);
	}
}
