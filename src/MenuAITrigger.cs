/*
 * When a ball enters this child trigger volume, asks the parent's MenuAI to start following it.
 */
using UnityEngine;

public class MenuAITrigger : MonoBehaviour 
{
	internal MenuAI aiControl;
	
	public virtual void Start()
	{
		aiControl = transform.parent.GetComponent<MenuAI>();
	}
	
	public virtual void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Ball")
			aiControl.FollowBall(col.gameObject);
	}
}
