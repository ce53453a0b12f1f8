using UnityEngine;

public class DontDestroy : MonoBehaviour {
	///Attach this script to whatever object you want to have persist between scenes
	///
	void  Awake (){
		// Each scene that also contains this object adds another persistent copy.
		DontDestroyOnLoad(gameObject);
	}
	
}
