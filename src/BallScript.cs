/*
 * Keeps a ball moving at a fixed speed and decides what each collision does to it: score, removal,
 * speed-up or contact effects. Start reads MatchSettings and LevelManager from named scene
 * objects, sets the speed bounds, picks a starting speed and, in two arenas, recolours the ball by
 * its prefab name. Update rescales the physics velocity each frame, so physics supplies only the
 * direction. OnCollisionEnter changes constantVelocity, speedUpTimer and whether the trail shows.
 */
using UnityEngine;

public class BallScript : MonoBehaviour {

	MatchSettings matchSettings;

	float constantVelocity = 10;

	GameObject levelSystem;
	LevelManager levelManager;
	TrailRenderer trail;

	public ParticleSystem smoke;
	public ParticleSystem fieldZoneContactParticles;
	public ParticleSystem iceZoneContactParticles;
	public ParticleSystem desertZoneContactParticles;
	public ParticleSystem robotZoneContactParticles;

	public AudioClip fieldZoneKnock;
	public AudioClip iceZoneKnock;
	public AudioClip desertZoneKnock;
	public AudioClip robotZoneKnock;

	public AudioClip keeperBallHit;
	public AudioClip solarBallHit;
	public AudioClip froBallHit;
	public AudioClip roboBallHit;

	SoundScript sound;

	public float maxSpeed;
	public float minSpeed;
	public float speedDecreaseAmount;
	public float speedIncreaseAmount;
	float speedUpTimer;

	Renderer rend;
	MeshRenderer meshRend;
	Rigidbody rig;

	public void Start () {
		matchSettings = (MatchSettings)GameObject.Find("GameSystem").GetComponent(typeof(MatchSettings));

		levelSystem = GameObject.Find ("LevelSystem");
		levelManager = (LevelManager)levelSystem.GetComponent (typeof(LevelManager));

		sound = (SoundScript)GetComponent (typeof(SoundScript));

		rend = GetComponent<Renderer> ();
		meshRend = GetComponent<MeshRenderer> ();
		rig = GetComponent<Rigidbody> ();

		// minSpeed is added to, not replaced, so the inspector value is a base raised by the
		// level's current minimum.
		minSpeed += levelManager.currentMinBallSpeed;

		// The Ice Zone scaling runs after the level bonus. For example, a min of 4 plus a bonus of
		// 2 gives 6, then 7.5.
		if (matchSettings.selectedLevel == "IceZone") {
			maxSpeed *= 1.25f;
			minSpeed *= 1.25f;
		}

		trail = (TrailRenderer)GetComponent (typeof(TrailRenderer));
		// With max 20 and min 6, half of max is 10, which is above 6, so the speed is random in
		// [6, 10]. With max 10 and min 6, half of max is only 5, so the speed is max when the
		// level state is 2 and min otherwise.
		constantVelocity = (maxSpeed / 2 > minSpeed) ? UnityEngine.Random.Range (minSpeed, maxSpeed / 2) : (levelManager.state == 2) ? maxSpeed : minSpeed;
		// The first hit can add speed only after one second has passed.
		speedUpTimer = Time.time + 1;

		if (matchSettings.selectedLevel == "IceZone" || matchSettings.selectedLevel == "RobotZone") {
			Shader shader = null;
			shader = Shader.Find("Legacy Shaders/Self-Illumin/Diffuse");
			GetComponent<Renderer>().material.shader = shader;

			// Unity adds "(Clone)" to the names of spawned prefabs, so these checks match the
			// spawned spheres. Any other name keeps its material colour.
			if (this.gameObject.name == "Sphere(Clone)") {
				rend.material.color = new Color (0.75f, 0.75f, 0.75f);
			} else if (this.gameObject.name == "DoublePointsSphere(Clone)") {
				rend.material.color = new Color (0.75f, 0f, 0.75f);
			} else if (this.gameObject.name == "EnergySurgeSphere(Clone)") {
				rend.material.color = new Color (0.75f, 0.75f, 0f);
			} else if (this.gameObject.name == "NeutraliserSphere(Clone)") {
				rend.material.color = new Color (0f, 0.75f, 0f);
			} else if (this.gameObject.name == "SurgePylonsSphere(Clone)") {
				rend.material.color = new Color (0f, 0f, 0.75f);
			} else if (this.gameObject.name == "ZapperSphere(Clone)") {
				rend.material.color = new Color (0.75f, 0f, 0f);
			}

			meshRend.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
			meshRend.receiveShadows = false;
		}
	}

	public void Update() {
		// Only the direction comes from physics. A zero velocity normalizes to zero, so a ball
		// that has stopped stays stopped.
		rig.velocity = constantVelocity * rig.velocity.normalized;
	}
	
	public void OnCollisionEnter(Collision col) {

		ParticleSystem particles = null;
		ParticleSystem doneParticles = null;

		// This is an else-if chain, so the first test that matches wins. A Player-tagged object
		// never reaches the Environment branch.
		if (col.gameObject.tag == "EscapeBoundary") {
			// The ball leaves play without scoring, so only the ball count goes down.
			levelManager.ballCount = levelManager.ballCount - 1;
			particles = Instantiate (smoke, gameObject.transform.position, gameObject.transform.rotation);
			Destroy(gameObject);
		}

		else if (col.gameObject.name == "ColSouth") {
			// The score call gets 1 for the south collider and the ball's own name. The smoke
			// spawns 0.25 above the ball.
			levelManager.BallScored (1, this.gameObject.name);
			particles = Instantiate (smoke, new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y + 0.25f, gameObject.transform.position.z), gameObject.transform.rotation);
			Destroy(gameObject);
		}

		else if (col.gameObject.name == "ColNorth") {
			levelManager.BallScored (2, this.gameObject.name);
			particles = Instantiate (smoke, new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y + 0.25f, gameObject.transform.position.z), gameObject.transform.rotation);
			Destroy(gameObject);
		}

		else if (col.gameObject.tag == "Player" || col.gameObject.tag == "Iceberg") {

			if (col.gameObject.name == "Nino La Vida(Clone)") {
				sound.PlayInstantly(keeperBallHit, 0.5f);
			} else if (col.gameObject.name == "SolarBall(Clone)") {
				sound.PlayInstantly(solarBallHit, 0.75f);
			} else if (col.gameObject.name == "FroBall(Clone)") {
				sound.PlayInstantly(froBallHit, 0.75f);
			} else if (col.gameObject.name == "RoboBall(Clone)") {
				sound.PlayInstantly(roboBallHit, 0.75f);
			}

			// Speed rises at most once per second. If the timer is 3.0, a hit at 3.2 adds
			// speedIncreaseAmount and moves the timer to 4.2, and a hit at 3.9 adds nothing.
			if (Time.time > speedUpTimer) {
				constantVelocity += speedIncreaseAmount;
				speedUpTimer = Time.time + 1;
			}
				
			// The speed is clamped to the maximum, and the trail turns on only at top speed.
			if (constantVelocity >= maxSpeed) {
				constantVelocity = maxSpeed;
				trail.enabled = true;
			}
		} 
		
		else if (col.gameObject.tag == "EnergySurge") {
			// An energy surge sets the ball straight to top speed, whatever the speed-up timer
			// says.
			constantVelocity = maxSpeed;
			trail.enabled = true;
		}

		else if (col.gameObject.tag == "Zapper") {
			levelManager.ballCount = levelManager.ballCount - 1;
			particles = Instantiate (smoke, gameObject.transform.position, gameObject.transform.rotation);
			Destroy(gameObject);
		}

		else if (col.gameObject.tag == "Environment" && constantVelocity >= maxSpeed / 2) {
			
			if (levelManager.arena == "FieldZone") {
				doneParticles = Instantiate (fieldZoneContactParticles, col.contacts[0].point, Quaternion.LookRotation (col.contacts[0].normal));
				sound.PlayInstantly (fieldZoneKnock, 1.25f);
			} else if (levelManager.arena == "IceZone") {
				doneParticles = Instantiate (iceZoneContactParticles, col.contacts[0].point, Quaternion.LookRotation (col.contacts[0].normal));
				sound.PlayInstantly (iceZoneKnock, 0.55f);
			} else if (levelManager.arena == "DesertZone") {
				doneParticles = Instantiate (desertZoneContactParticles, col.contacts[0].point, Quaternion.LookRotation (col.contacts[0].normal));
				sound.PlayInstantly (desertZoneKnock, 0.2f);
			} else if (levelManager.arena == "RobotZone") {
				doneParticles = Instantiate (robotZoneContactParticles, col.contacts[0].point, Quaternion.LookRotation (col.contacts[0].normal));
				sound.PlayInstantly (robotZoneKnock, 0.2f);
			}

		}

		else if (constantVelocity < maxSpeed) {
			trail.enabled = false;
		}
	}
}
