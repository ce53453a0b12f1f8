/*
 * Ends the parent AIControl's ball chase when this collider touches a ball, pairing with
 * AITrigger, which starts the chase.
 */
using UnityEngine;

public class AICharacterCollider : MonoBehaviour 
{
	internal MatchSettings matchSettings;
	internal AIControl aiControl;
	
	public virtual void Start () 
	{
		matchSettings = (MatchSettings) GameObject.Find("GameSystem").GetComponent(typeof(MatchSettings));
		aiControl = (AIControl) transform.parent.GetComponent(typeof(AIControl));
		
		// Destroy removes only this component, so in these cases touching a ball no longer ends
		// the chase.
		if (matchSettings.playerAmount == 2 || transform.parent.name == "Player 1")
			Destroy(this);
	}
	
	public virtual void OnCollisionEnter (Collision col)
	{
		if (col.gameObject.tag == "Ball")
			aiControl.UnfollowBall(col.gameObject);
	}
}
