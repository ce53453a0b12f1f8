/*
 * The first instance survives scene loads; any later object carrying this component destroys
 * itself in Awake.
 */
using UnityEngine;

[System.Serializable]
public class SingleInstance : MonoBehaviour {

	public static SingleInstance gameSystemInstance;

	public void Awake(){
		if (gameSystemInstance){
			Destroy (gameObject);
		}
		else{
			gameSystemInstance = this;
			DontDestroyOnLoad(gameObject);
		}
	}
}
