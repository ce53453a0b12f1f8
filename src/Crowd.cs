/*
 * Drives one crowd member through neutral, cheering and booing looks. Update applies each change
 * of state once, setting a texture offset and starting the matching clip at a random point.
 * LateUpdate pins x and z to the values stored in Awake. In the cheer states the animated height
 * is added to the stored base height; in the other states y is pinned as well. OneCheerCompleted
 * counts cheers in state 2 and returns the crowd member to neutral after five.
 */
using UnityEngine;

[System.Serializable]
public class Crowd : MonoBehaviour
{
	/// <summary>
	/// 0 is neutral, 2 and 3 cheer and 4 boos; any other value, including 1, leaves Update doing
	/// nothing.
	/// </summary>
	internal int state;
	internal int numberOfCheers;
	
	/// <summary>
	/// Each flag records that its state's setup has run. Entering a state clears the other flags,
	/// so returning to a state later repeats its setup.
	/// </summary>
	internal bool case0Started;
	internal bool case1Started;
	internal bool case2Started;
	internal bool case3Started;
	internal bool case4Started;
	
	internal float xPosition;
	internal float yPosition;
	internal float zPosition;
	
	internal Animation anim;
	internal Renderer rend;
	
	public virtual void Awake()
	{
		xPosition = transform.localPosition.x;
		yPosition = transform.localPosition.y;
		zPosition = transform.localPosition.z;
		
		case0Started = false;
		case1Started = false;
		case2Started = false;
		case3Started = false;
		case4Started = false;
		state = 0;
	}
	
	public virtual void Start()
	{
		anim = GetComponent<Animation>();
		rend = GetComponent<Renderer>();
	}
	
	public virtual void Update()
	{
		int currentState = state;
		if (currentState == 0)
		{
			if (case0Started == false)
			{
				rend.material.SetTextureOffset("_MainTex", new Vector2(1, 0));
				// A random start time keeps copies of this object from playing the same clip in
				// step.
				anim["CrowdNeutralAnim"].time = Random.Range(0, anim["CrowdNeutralAnim"].length);
				anim.Play("CrowdNeutralAnim");
				case0Started = true;
				case1Started = false;
				case2Started = false;
				case3Started = false;
				case4Started = false;
			}
		}
		else if (currentState == 1)
		{
			return;
		}
		else if (currentState == 2)
		{
			if (case2Started == false)
			{
				// Resetting the count here makes OneCheerCompleted count five fresh cheers after
				// each entry into state 2.
				numberOfCheers = 0;
				rend.material.SetTextureOffset("_MainTex", new Vector2(0.45f, 0));
				anim["CrowdCheerAnim"].time = Random.Range(0, anim["CrowdCheerAnim"].length);
				anim.Play("CrowdCheerAnim");
				case0Started = false;
				case1Started = false;
				case2Started = true;
				case3Started = false;
				case4Started = false;
			}
		}
		else if (currentState == 3)
		{
			if (case3Started == false)
			{
				rend.material.SetTextureOffset("_MainTex", new Vector2(0.45f, 0));
				anim["CrowdCheerAnim"].time = Random.Range(0, anim["CrowdCheerAnim"].length);
				anim.Play("CrowdCheerAnim");
				case0Started = false;
				case1Started = false;
				case2Started = false;
				case3Started = true;
				case4Started = false;
			}
		}
		else if (currentState == 4)
		{
			if (case4Started == false)
			{
				rend.material.SetTextureOffset("_MainTex", new Vector2(1.7f, 0));
				anim["CrowdBooAnim"].time = Random.Range(0, anim["CrowdBooAnim"].length);
				anim.Play("CrowdBooAnim");
				case0Started = false;
				case1Started = false;
				case2Started = false;
				case3Started = false;
				case4Started = true;
			}
		}
	}
	
	public virtual void LateUpdate()
	{
		Vector3 positionX = transform.localPosition;
		positionX.x = xPosition;
		transform.localPosition = positionX;
		
		Vector3 positionZ = transform.localPosition;
		positionZ.z = zPosition;
		transform.localPosition = positionZ;
		
		Vector3 positionY = transform.localPosition;
		if (state == 2 || state == 3)
		{
			// Whatever y the animation left this frame is offset by the base height stored in
			// Awake.
			positionY.y = transform.localPosition.y + yPosition;
		}
		else
		{
			positionY.y = yPosition;
		}
		transform.localPosition = positionY;
	}
	
	public virtual void OneCheerCompleted()
	{
		if (state == 2)
		{
			numberOfCheers ++;
			if (numberOfCheers >= 5)
			{
				state = 0;
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
