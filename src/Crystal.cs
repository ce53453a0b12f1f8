using UnityEngine;

//this script randomizes the rotation and scale of each crystal's parent
//and spawns a crystal as its child with a random color

//ChangeCrystals replaces the spawned crystal with a new randomized one
//so the changes can be seen in the scene

[ExecuteInEditMode]
public class Crystal : MonoBehaviour {
	public GameObject crystal;
	
	/// <summary>
	/// Start runs again in the editor (scene opened, scripts reloaded, play mode entered), so it
	/// replaces the crystal spawned before, as ChangeCrystals does.
	/// </summary>
	public void Start () {
		ChangeCrystals ();
	}
	
	/// <summary>
	/// Tilt is whole degrees from -30 to 29 on x and z and 0 to 359 on y because integer
	/// Random.Range excludes the maximum.
	/// </summary>
	public void ChangeCrystals () {
		// The lookup uses the default name Instantiate gives a clone, so this only finds the
		// crystal if the prefab is named Crystal.
		Transform oldCrystal = transform.Find("Crystal(Clone)");
		if (oldCrystal != null)
			DestroyImmediate (oldCrystal.gameObject);

		Vector3 euler = transform.rotation.eulerAngles;
		euler.y = Random.Range (0,360);
		euler.x = Random.Range (-30,30);
		euler.z = Random.Range (-30,30);
		transform.rotation = Quaternion.Euler (euler);

		// The spawned crystal gets its parent's new rotation, then inherits the parent's scale
		// once it is parented: its own scale is set back to the prefab's, since parenting keeps
		// the world scale and would divide out the parent's earlier random scale.
		GameObject spawnCrystal = Instantiate (crystal, gameObject.transform.position, gameObject.transform.rotation);
		spawnCrystal.transform.parent = gameObject.transform;
		spawnCrystal.transform.localScale = crystal.transform.localScale;

		// Scale is applied to the parent, uniformly between 0.75 and 1.25.
		float spawnCrystalScale = Random.Range (0.75f,1.25f);
		gameObject.transform.localScale = new Vector3(spawnCrystalScale, spawnCrystalScale, spawnCrystalScale);

		// Each channel stays between 0.5 and 1, so crystals are never darker than half brightness.
		spawnCrystal.GetComponent<Renderer>().material.color = new Color(Random.Range(0.5f, 1.0f),Random.Range(0.5f, 1.0f), Random.Range(0.5f, 1.0f)); 
	}
}
