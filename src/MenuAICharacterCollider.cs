/*
 * When a ball physically hits this child collider, tells the parent's MenuAI to stop following
 * that ball.
 */
using UnityEngine;

public class MenuAICharacterCollider : MonoBehaviour 
{
	internal MenuAI aiControl;
	
	public virtual void Start()
	{
		aiControl = transform.parent.GetComponent<MenuAI>();
	}
	
	public virtual void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.tag == "Ball")
			aiControl.UnfollowBall(col.gameObject);
	}
}
