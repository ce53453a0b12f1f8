/*
 * Spawns a ball every ballInterval seconds, first turning the launcher to a random yaw and then
 * choosing which of three prefabs to fire.
 */
using System;
using UnityEngine;

public class MenuLauncher : MonoBehaviour 
{
	public GameObject ball;
	public GameObject energySurgeBall;
	public GameObject doublePointsBall;
	public float timer;
	public float ballInterval;
	
	public MenuLauncher()
	{
		ballInterval = 2;
	}
	
	public virtual void Start()
	{
		timer = Time.time + ballInterval;
	}
	
	public virtual void Update()
	{
		if(Time.time >= timer)
		{
			timer = Time.time + ballInterval;
			NewBall();
		}
	}
	
	public virtual void NewBall()
	{
		// The integer Range excludes its maximum, so the yaw is 15 to 44 degrees.
		int angle = UnityEngine.Random.Range(15, 45);
		Vector3 eulerAngles = gameObject.transform.localEulerAngles;
		eulerAngles.y = angle;
		gameObject.transform.localEulerAngles = eulerAngles;
		
		// Gives 1 to 100: up to 30 fires double points, 31 to 60 energy surge, and 61 to 100 the
		// plain ball, a 30/30/40 per cent split.
		int randomNumber = UnityEngine.Random.Range(1, 101);
		GameObject bullet = null;
		
		if (randomNumber <= 30)		
			bullet = Instantiate(doublePointsBall, gameObject.transform.position, gameObject.transform.rotation);
		else if (randomNumber > 30 && randomNumber <= 60)
			bullet = Instantiate(energySurgeBall, gameObject.transform.position, gameObject.transform.rotation);
		else
			bullet = Instantiate(ball, gameObject.transform.position, gameObject.transform.rotation);
			
		// Fires along the launcher's new facing at speed 10.
		bullet.GetComponent<Rigidbody>().velocity = bullet.transform.forward * 10;	
	}
}
