/*
 * Places rocks at random around their parent and makes them orbit it. In Awake, each class picks a
 * position whose coordinates avoid a band around zero, plus a random rotation, scale, speed and
 * direction. Update then turns the rock around the parent's position by speed times frame time, in
 * degrees. RotatingRocks also runs in edit mode, while SpecialMoveRotatingRocks halves the
 * distances and scales.
 */
using UnityEngine;

/// <summary>
/// ExecuteInEditMode makes Awake and Update run outside play mode too, so rocks are placed and
/// turned in the editor as well.
/// </summary>
[System.Serializable]
[ExecuteInEditMode]
public class RotatingRocks : MonoBehaviour
{
	internal float randomX;
	internal float randomY;
	internal float randomZ;
	
	internal float randomRotX;
	internal float randomRotY;
	internal float randomRotZ;
	
	internal int randomDirection;
	internal float randomSpeed;
	internal float randomScale;
	
	public virtual void Awake()
	{
		// Picks x between -1 and 1 and pushes values within 0.5 of zero outward. For example, 0.2
		// is replaced by a new draw between 0.5 and 1, and -0.3 by one between -1 and -0.5, while
		// 0.8 or -0.7 are kept.
		randomX = Random.Range(-1f, 1f);
		if (randomX >= 0 && randomX < 0.5f)
		{
			randomX = Random.Range(0.5f, 1);
		}
		else if (randomX > -0.5f && randomX < 0)
		{
			randomX = Random.Range(-1, -0.5f);
		}
		Vector3 positionX = transform.localPosition;
		positionX.x = randomX;
		transform.localPosition = positionX;
		
		// Y uses a narrower range, so values within 0.5 of zero are redrawn between 0.5 and 0.75
		// or between -0.75 and -0.5.
		randomY = Random.Range(-0.75f, 0.75f);
		if (randomY >= 0 && randomY < 0.5f)
		{
			randomY = Random.Range(0.5f, 0.75f);
		}
		else if (randomY > -0.5f && randomY < 0)
		{
			randomY = Random.Range(-0.75f, -0.5f);
		}
		Vector3 positionY = transform.localPosition;
		positionY.y = randomY;
		transform.localPosition = positionY;
		
		randomZ = Random.Range(-1f, 1f);
		if (randomZ >= 0 && randomZ < 0.5f)
		{
			randomZ = Random.Range(0.5f, 1);
		}
		else if (randomZ > -0.5f && randomZ < 0)
		{
			randomZ = Random.Range(-1, -0.5f);
		}
		Vector3 positionZ = transform.localPosition;
		positionZ.z = randomZ;
		transform.localPosition = positionZ;
		
		// Both bounds are integers, so this draws whole degrees from 0 to 359.
		randomRotX = Random.Range(0, 360);
		// Each axis is set by reading the current euler angles, changing one component and
		// assigning the rotation back, in the order X, Y, Z.
		Quaternion rotationX = transform.localRotation;
		Vector3 anglesX = rotationX.eulerAngles;
		anglesX.x = randomRotX;
		rotationX.eulerAngles = anglesX;
		transform.localRotation = rotationX;
		
		randomRotY = Random.Range(0, 360);
		Quaternion rotationY = transform.localRotation;
		Vector3 anglesY = rotationY.eulerAngles;
		anglesY.y = randomRotY;
		rotationY.eulerAngles = anglesY;
		transform.localRotation = rotationY;
		
		randomRotZ = Random.Range(0, 360);
		Quaternion rotationZ = transform.localRotation;
		Vector3 anglesZ = rotationZ.eulerAngles;
		anglesZ.z = randomRotZ;
		rotationZ.eulerAngles = anglesZ;
		transform.localRotation = rotationZ;
		
		// This is an integer draw whose upper bound is exclusive, so it gives 1 or 2, which Update
		// maps to turning about down or up.
		randomDirection = Random.Range(1, 3);
		// Gives whole numbers from 20 to 79, which Update uses as degrees per second.
		randomSpeed = Random.Range(20, 80);
		randomScale = Random.Range(0.5f, 1f);
		// The scale is uniform, between half and full size.
		transform.localScale = new Vector3(randomScale, randomScale, randomScale);
	}
	
	/// <summary>
	/// Each frame turns the rock by randomSpeed * Time.deltaTime degrees about its parent's
	/// position, so the object needs a parent transform. At a speed of 40 and 0.02 s per frame,
	/// that is 0.8 degrees per frame.
	/// </summary>
	public virtual void Update()
	{
		if (randomDirection == 1)
		{
			transform.RotateAround(transform.parent.position, Vector3.down, randomSpeed * Time.deltaTime);
		}
		else if (randomDirection == 2)
		{
			transform.RotateAround(transform.parent.position, Vector3.up, randomSpeed * Time.deltaTime);
		}
		else if (randomDirection == 3)
		{
			transform.RotateAround(transform.parent.position, Vector3.left, randomSpeed * Time.deltaTime);
		}
		else if (randomDirection == 4)
		{
			transform.RotateAround(transform.parent.position, Vector3.right, randomSpeed * Time.deltaTime);
		}
		else if (randomDirection == 5)
		{
			transform.RotateAround(transform.parent.position, Vector3.forward, randomSpeed * Time.deltaTime);
		}
		else if (randomDirection == 6)
		{
			transform.RotateAround(transform.parent.position, Vector3.back, randomSpeed * Time.deltaTime);
		}
	}
	
	public virtual void Main()
	{
	}
}

/// <summary>
/// Uses the same placement and orbit as RotatingRocks, but with half the distances and scales and
/// without edit-mode execution.
/// </summary>
[System.Serializable]
public class SpecialMoveRotatingRocks : MonoBehaviour
{
	internal float randomX;
	internal float randomY;
	internal float randomZ;
	
	internal float randomRotX;
	internal float randomRotY;
	internal float randomRotZ;
	
	internal int randomDirection;
	internal float randomSpeed;
	internal float randomScale;
	
	public virtual void Awake()
	{
		// The range and the band around zero are both halved. For example, 0.1 is redrawn between
		// 0.25 and 0.5, -0.2 between -0.5 and -0.25, and 0.4 is kept.
		randomX = Random.Range(-0.5f, 0.5f);
		if (randomX >= 0 && randomX < 0.25f)
		{
			randomX = Random.Range(0.25f, 0.5f);
		}
		else if (randomX > -0.25f && randomX < 0)
		{
			randomX = Random.Range(-0.5f, -0.25f);
		}
		Vector3 positionX = transform.localPosition;
		positionX.x = randomX;
		transform.localPosition = positionX;
		
		randomY = Random.Range(-0.5f, 0.5f);
		if (randomY >= 0 && randomY < 0.25f)
		{
			randomY = Random.Range(0.25f, 0.5f);
		}
		else if (randomY > -0.25f && randomY < 0)
		{
			randomY = Random.Range(-0.5f, -0.25f);
		}
		Vector3 positionY = transform.localPosition;
		positionY.y = randomY;
		transform.localPosition = positionY;
		
		randomZ = Random.Range(-0.5f, 0.5f);
		if (randomZ >= 0 && randomZ < 0.25f)
		{
			randomZ = Random.Range(0.25f, 0.5f);
		}
		else if (randomZ > -0.25f && randomZ < 0)
		{
			randomZ = Random.Range(-0.5f, -0.25f);
		}
		Vector3 positionZ = transform.localPosition;
		positionZ.z = randomZ;
		transform.localPosition = positionZ;
		
		randomRotX = Random.Range(0, 360);
		Quaternion rotationX = transform.localRotation;
		Vector3 anglesX = rotationX.eulerAngles;
		anglesX.x = randomRotX;
		rotationX.eulerAngles = anglesX;
		transform.localRotation = rotationX;
		
		randomRotY = Random.Range(0, 360);
		Quaternion rotationY = transform.localRotation;
		Vector3 anglesY = rotationY.eulerAngles;
		anglesY.y = randomRotY;
		rotationY.eulerAngles = anglesY;
		transform.localRotation = rotationY;
		
		randomRotZ = Random.Range(0, 360);
		Quaternion rotationZ = transform.localRotation;
		Vector3 anglesZ = rotationZ.eulerAngles;
		anglesZ.z = randomRotZ;
		rotationZ.eulerAngles = anglesZ;
		transform.localRotation = rotationZ;
		
		randomDirection = Random.Range(1, 3);
		randomSpeed = Random.Range(20, 80);
		// The scale is between a quarter and half size.
		randomScale = Random.Range(0.25f, 0.5f);
		transform.localScale = new Vector3(randomScale, randomScale, randomScale);
	}
	
	public virtual void Update()
	{
		if (randomDirection == 1)
		{
			transform.RotateAround(transform.parent.position, Vector3.down, randomSpeed * Time.deltaTime);
		}
		else if (randomDirection == 2)
		{
			transform.RotateAround(transform.parent.position, Vector3.up, randomSpeed * Time.deltaTime);
		}
		else if (randomDirection == 3)
		{
			transform.RotateAround(transform.parent.position, Vector3.left, randomSpeed * Time.deltaTime);
		}
		else if (randomDirection == 4)
		{
			transform.RotateAround(transform.parent.position, Vector3.right, randomSpeed * Time.deltaTime);
		}
		else if (randomDirection == 5)
		{
			transform.RotateAround(transform.parent.position, Vector3.forward, randomSpeed * Time.deltaTime);
		}
		else if (randomDirection == 6)
		{
			transform.RotateAround(transform.parent.position, Vector3.back, randomSpeed * Time.deltaTime);
		}
	}
	
	public virtual void Main()
	{
	}
}
