/*
 * Keeps a menu ball moving at a set speed that rises with player hits, and handles each kind of
 * contact: destruction with smoke, speed-ups, trail toggling and level-specific impact particles.
 * Start reads the chosen level from MatchSettings to scale the limits and, on the ice and robot
 * levels, switches to a self-lit shader and tints by prefab name. Update rescales the rigidbody
 * velocity to constantVelocity each frame, and OnCollisionEnter is where constantVelocity changes.
 */
using System;
using UnityEngine;

public class MenuBalls : MonoBehaviour 
{
	public ParticleSystem smoke;	
	public ParticleSystem fieldZoneContactParticles;
	public ParticleSystem iceZoneContactParticles;
	public ParticleSystem desertZoneContactParticles;
	public ParticleSystem robotZoneContactParticles;
	public float maxSpeed;
	public float minSpeed;
	public float speedDecreaseAmount;
	public float speedIncreaseAmount;
	
	internal MatchSettings matchSettings;
	internal float constantVelocity;
	internal TrailRenderer trail;
	internal float speedUpTimer; 
	internal Renderer rend;
	internal MeshRenderer meshRend;
	internal Rigidbody rig;
	
	public MenuBalls()
	{
		// Default speed, replaced with minSpeed in Start.
		constantVelocity = 10;
	}
	
	public virtual void Start()
	{	
		matchSettings = GameObject.Find("GameSystem").GetComponent<MatchSettings>();
		if (matchSettings.selectedLevel == "IceZone")
		{
			// Ice raises both limits by a quarter; for example, minSpeed 8 and maxSpeed 20 become
			// 10 and 25.
			maxSpeed = maxSpeed * 1.25f;
			minSpeed = minSpeed * 1.25f;
		}
		
		trail = GetComponent<TrailRenderer>();
		rend = GetComponent<Renderer>();
		meshRend = GetComponent<MeshRenderer>();
		rig = GetComponent<Rigidbody>();
		constantVelocity = minSpeed;
		// The first speed-up is allowed one second after spawn.
		speedUpTimer = Time.time + 1;
		
		if (matchSettings.selectedLevel == "IceZone" || matchSettings.selectedLevel == "RobotZone")
		{
			Shader shader = null;
			shader = Shader.Find("Legacy Shaders/Self-Illumin/Diffuse");
			GetComponent<Renderer>().material.shader = shader;
	
			// Tints by the instantiated prefab's name; a name not listed here keeps its material
			// colour.
			if (gameObject.name == "Sphere(Clone)")
				rend.material.color = new Color(0.75f, 0.75f, 0.75f);
			else if (gameObject.name == "DoublePointsSphere(Clone)")
				rend.material.color = new Color(0.75f, 0, 0.75f);
			else if (gameObject.name == "EnergySurgeSphere(Clone)")
				rend.material.color = new Color(0.75f, 0.75f, 0);
			else if (gameObject.name == "NeutraliserSphere(Clone)")
				rend.material.color = new Color(0, 0.75f, 0);
			else if (gameObject.name == "SurgePylonsSphere(Clone)")
				rend.material.color = new Color(0, 0, 0.75f);
			else if (gameObject.name == "ZapperSphere(Clone)")
				rend.material.color = new Color(0.75f, 0, 0);
			
			meshRend.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
			meshRend.receiveShadows = false;
		}
	}
	
	public virtual void Update()
	{
		// Keeps the direction physics produced but forces the magnitude; a zero velocity
		// normalizes to zero and stays at zero.
		rig.velocity = constantVelocity * rig.velocity.normalized;
	}

	public virtual void OnCollisionEnter(Collision col)
	{
		ParticleSystem sparks = null;
		ParticleSystem contactPoints = null;
		
		if (col.gameObject.tag == "EscapeBoundary")
		{
			// Smoke spawns at the ball before it is destroyed; the two named walls spawn it 0.25
			// higher.
			sparks = Instantiate(smoke, gameObject.transform.position, gameObject.transform.rotation);
			Destroy(gameObject);
		}
		else if (col.gameObject.name == "ColSouth")
		{
			sparks = Instantiate(smoke, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.25f, gameObject.transform.position.z), gameObject.transform.rotation);
			Destroy(gameObject);
		}
		else if (col.gameObject.name == "ColNorth")
		{
			sparks = Instantiate(smoke, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.25f, gameObject.transform.position.z), gameObject.transform.rotation);
			Destroy(gameObject);
		}
		else if (col.gameObject.tag == "Player" || col.gameObject.tag == "Iceberg")
		{
			// Speed rises by speedIncreaseAmount at most once per second; hits inside that second
			// still reach the cap below.
			if (Time.time > speedUpTimer)
			{
				constantVelocity = constantVelocity + speedIncreaseAmount;
				speedUpTimer = Time.time + 1;
			}
			
			// Caps the speed at maxSpeed and shows the trail once full speed is reached.
			if (constantVelocity >= maxSpeed)
			{
				constantVelocity = maxSpeed;
				trail.enabled = true;
			}		
		}
		else if (col.gameObject.tag == "EnergySurge")
		{
			// An energy surge jumps straight to full speed and shows the trail.
			constantVelocity = maxSpeed;
			trail.enabled = true;
		}
		else if (col.gameObject.tag == "Zapper")
		{
			sparks = Instantiate(smoke, gameObject.transform.position, gameObject.transform.rotation);
			Destroy(gameObject);
		}
		else if (col.gameObject.tag == "Environment" && constantVelocity >= (maxSpeed / 2))
		{
			// Particles appear at the first contact point, facing along its normal, only when
			// speed is at least half of maxSpeed; slower environment hits fall to the last branch.
			if (matchSettings.selectedLevel == "FieldZone")
				contactPoints = Instantiate(fieldZoneContactParticles, col.contacts[0].point, Quaternion.LookRotation(col.contacts[0].normal));
			else if (matchSettings.selectedLevel == "IceZone")
				contactPoints = Instantiate(iceZoneContactParticles, col.contacts[0].point, Quaternion.LookRotation(col.contacts[0].normal));
			else if (matchSettings.selectedLevel == "DesertZone")
				contactPoints = Instantiate(desertZoneContactParticles, col.contacts[0].point, Quaternion.LookRotation(col.contacts[0].normal));
			else if (matchSettings.selectedLevel == "RobotZone")
				contactPoints = Instantiate(robotZoneContactParticles, col.contacts[0].point, Quaternion.LookRotation(col.contacts[0].normal));
		}
		else
		{
			// Any other contact below full speed hides the trail; at maxSpeed the trail stays on.
			if (constantVelocity < maxSpeed)
				trail.enabled = false;
		}
	}
}
