/*
 * Starts the parent AIControl's chase when a ball enters this trigger; FollowBall ignores the new
 * ball while another is still followed.
 */
using UnityEngine;

public class AITrigger : MonoBehaviour 
{
	internal AIControl aiControl;
	
	public virtual void Start () 
	{
		aiControl = (AIControl) transform.parent.GetComponent(typeof(AIControl));
	}
	
	public virtual void OnTriggerEnter (Collider col) 
	{
		if (col.gameObject.tag == "Ball") 
		{
			Debug.Log("TRIGGER ENTERED!");
			
			aiControl.FollowBall(col.gameObject);
		}
	}
}
