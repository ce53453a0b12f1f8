/*
 * When this object hits the ground it spawns the energySurge prefab at ground level, at y 0
 * beneath itself, then destroys itself.
 */
using UnityEngine;

public class Comet : MonoBehaviour
{
	public GameObject energySurge; // Energy Surge
	
	public virtual void OnCollisionEnter (Collision col) 
	{
		if (col.gameObject.tag == "Ground") 
		{
			GameObject effect = null;
			effect = Instantiate(energySurge, new Vector3(gameObject.transform.position.x, 0, gameObject.transform.position.z), gameObject.transform.rotation);
			
			Destroy(gameObject);
		}
	}
}
