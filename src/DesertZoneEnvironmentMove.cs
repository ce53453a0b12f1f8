/*
 * Plays a short desert event: a camera shake timed for ten seconds starts at once, and two seconds
 * later three comets fall one second apart under a red sky. Start looks up the CameraShake on the
 * object named "Main Camera" before Shake runs, so the shake depends on that lookup. Once the
 * comets are out, the skybox tint is restored and this object destroys itself.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class DesertZoneEnvironmentMove : MonoBehaviour
{
	public GameObject comet;

	
	internal float randomRotX;

	
	internal float randomRotY;

	
	internal float randomRotZ;

	
	internal CameraShake cameraShake;

	
	/// <summary>
	/// Absolute Time.time at which Shake stops; for example, started at time 3 with timerLength 10,
	/// shaking runs until 13.
	/// </summary>
	internal float timer;

	
	internal float timerLength;

	public virtual void Awake()
	{
		timerLength = 10f;
	}

	public virtual IEnumerator Start()
	{
		cameraShake = (CameraShake)GameObject.Find("Main Camera").GetComponent(typeof(CameraShake));
		StartCoroutine(Shake());
		yield return new WaitForSeconds(2f);
		StartCoroutine(LaunchComets());
	}

	public virtual IEnumerator LaunchComets()
	{
		float targetZ = 0f;
		float targetX = 0f;
		GameObject newComet = null;
		// The sky is red while the comets fall; the skybox is a shared material, so its tint is
		// put back afterwards.
		Color tint = RenderSettings.skybox.GetColor("_Tint");
		RenderSettings.skybox.SetColor("_Tint", Color.red);
		for (int i = 0; i < 3; i++)
		{
			// The integer Range excludes its upper bound, so targetZ is -5 to 4, targetX is -3 to
			// 2, and each angle is 0 to 359.
			targetZ = UnityEngine.Random.Range(-5, 5);
			targetX = UnityEngine.Random.Range(-3, 3);
			randomRotX = UnityEngine.Random.Range(0, 360);
			Quaternion localRotation = transform.localRotation;
			Vector3 eulerAngles = localRotation.eulerAngles;
			eulerAngles.x = randomRotX;
			localRotation.eulerAngles = eulerAngles;
			transform.localRotation = localRotation;
			randomRotY = UnityEngine.Random.Range(0, 360);
			Quaternion localRotation2 = transform.localRotation;
			Vector3 eulerAngles2 = localRotation2.eulerAngles;
			eulerAngles2.y = randomRotY;
			localRotation2.eulerAngles = eulerAngles2;
			transform.localRotation = localRotation2;
			randomRotZ = UnityEngine.Random.Range(0, 360);
			Quaternion localRotation3 = transform.localRotation;
			Vector3 eulerAngles3 = localRotation3.eulerAngles;
			eulerAngles3.z = randomRotZ;
			localRotation3.eulerAngles = eulerAngles3;
			transform.localRotation = localRotation3;
			newComet = UnityEngine.Object.Instantiate(comet, new Vector3(targetX, 15f, targetZ), Quaternion.Euler(new Vector3(randomRotX, randomRotY, randomRotZ)));
			yield return new WaitForSeconds(1f);
		}
		yield return new WaitForSeconds(1f);
		RenderSettings.skybox.SetColor("_Tint", tint);
		// Reached about six seconds after Start (2 + 3×1 + 1); destroying the object also ends the
		// Shake coroutine before its ten-second deadline.
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual IEnumerator Shake()
	{
		timer = timerLength + Time.time;
		while (timer > Time.time)
		{
			cameraShake.Shake(8f);
			yield return null;
		}
	}

	public virtual void Main()
	{
	}
}
