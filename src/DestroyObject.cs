/*
 * Removes its own GameObject after a delay of time seconds, started from Start only when
 * startDestroy is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DestroyObject : MonoBehaviour {
	public bool startDestroy;
	public float time;

	public virtual void Start() {
		if (startDestroy == true) {
			StartCoroutine(Destroy(time));
		}
	}

	public virtual IEnumerator  Destroy(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		// The GameObject argument selects the engine's Destroy, not this coroutine.
		Destroy(gameObject);
	}
}
