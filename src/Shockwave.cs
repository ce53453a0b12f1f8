/*
 * Shakes the main camera when spawned, keeps only the particle child matching the selected level,
 * and fades every shockwave renderer's alpha each frame. It needs GameSystem with MatchSettings
 * and Main Camera with CameraShake in the scene, and all four particle children present, since
 * each lookup is used directly.
 */
using UnityEngine;

[System.Serializable]
public class Shockwave : MonoBehaviour {
	
	MatchSettings matchSettings;
	public GameObject[] shockwaves;
	public float speed;
	CameraShake cameraShake;
	
	public void Start () {
		matchSettings = (MatchSettings)GameObject.Find("GameSystem").GetComponent(typeof(MatchSettings));
		cameraShake = (CameraShake)GameObject.Find("Main Camera").GetComponent(typeof(CameraShake));
		cameraShake.Shake(150);
		GameObject iceZoneParticles = transform.Find("IceZoneParticles").gameObject;
		GameObject fieldZoneParticles = transform.Find("FieldZoneParticles").gameObject;
		GameObject desertZoneParticles = transform.Find("DesertZoneParticles").gameObject;
		GameObject robotZoneParticles = transform.Find("RobotZoneParticles").gameObject;
		
		// Set particle system based on zone.
		// Level Zone Particles are being destroyed depending on which is background is selected to decrease load on game during mid game loading.
		if(matchSettings.selectedLevel == "FieldZone"){
			Destroy(iceZoneParticles);
			Destroy(desertZoneParticles);
			Destroy(robotZoneParticles);
		}
		else if(matchSettings.selectedLevel == "IceZone"){
			Destroy(fieldZoneParticles);
			Destroy(desertZoneParticles);
			Destroy(robotZoneParticles);
		}
		else if(matchSettings.selectedLevel == "DesertZone"){
			Destroy(fieldZoneParticles);
			Destroy(iceZoneParticles);
			Destroy(robotZoneParticles);
		}
		else if(matchSettings.selectedLevel == "RobotZone"){
			Destroy(fieldZoneParticles);
			Destroy(iceZoneParticles);
			Destroy(desertZoneParticles);
		}
	}
	
	public void Update () {
		for(int i = 0; i < shockwaves.Length; i++){
			// The alpha drops by speed per second; with speed 0.5 a fully opaque wave reaches
			// alpha 0 after two seconds.
			Color newColor = shockwaves[i].GetComponent<Renderer>().material.color;
			newColor.a = shockwaves[i].GetComponent<Renderer>().material.color.a - speed * Time.deltaTime;
			shockwaves[i].GetComponent<Renderer>().material.color = newColor;
		}
	}
}
