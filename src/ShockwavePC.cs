/*
 * On Android, disables the second and fourth shockwave objects as soon as this component wakes.
 */
using UnityEngine;

[System.Serializable]
public class ShockwavePC : MonoBehaviour {

	public GameObject shockwave2;
	public GameObject shockwave4;

	public void Awake(){
		if(Application.platform == RuntimePlatform.Android){
			shockwave2.SetActive(false);
			shockwave4.SetActive(false);	
		}
	}
}
