/*
 * Drives a computer-controlled character in the menu scene. It slides along X toward a ball it has
 * been told to follow, rolls or drifts depending on the character, and is clamped to a
 * per-character X range. Start picks the speed and child objects from playerName. The trigger and
 * collider scripts on child objects call FollowBall and UnfollowBall, and Update reads
 * ballToFollow every frame. WonGame, LostGame and the Happy and Sad coroutines change eye and
 * mouth texture offsets and play clips.
 */
using System.Collections;
using UnityEngine;

public class MenuAI : MonoBehaviour 
{
	/// <summary>
	/// Subtracted from or added to froBallExtraMovement once per frame (not scaled by time) to
	/// bring the drift back toward zero.
	/// </summary>
	public float froBallMovementDecay;
	public string playerName;

	internal GameObject player;
	internal GameObject playerCharacter;
	internal GameObject playerCharacterEyes;
	internal GameObject playerCharacterMouth;
	
	internal float playerSpeed;
	internal float froBallExtraMovement;
	internal GameObject ballToFollow;
	internal float currentPositionX;
	internal float lastPositionX;
	
	internal MatchSettings matchSettings;
	
	internal Renderer charEyesRend;
	internal Renderer charMouthRend;
	internal Animation charAnim;
	
	public virtual void Start()
	{
		if (GameObject.Find("GameSystem"))
			matchSettings = GameObject.Find("GameSystem").GetComponent<MatchSettings>();
			
		// Start needs one of these four names; with any other, playerCharacterEyes stays null and
		// the renderer lookup after this chain cannot succeed.
		if (playerName == "KeeperBall")
		{
			playerSpeed = 10;
			playerCharacter = transform.Find("Nino La Vida/NinoLaVida").gameObject;
			playerCharacterEyes = transform.Find("Nino La Vida/NinoLaVidaEyes").gameObject;
			playerCharacterMouth = transform.Find("Nino La Vida/NinoLaVidaMouth").gameObject;
		}
		else if (playerName == "FroBall")
		{
			playerSpeed = 12.5f;
			playerCharacter = transform.Find("FroBall/FroBall").gameObject;
			playerCharacterEyes = transform.Find("FroBall/FroBallEyes").gameObject;
			playerCharacterMouth = transform.Find("FroBall/FroBallMouth").gameObject;
		}
		else if (playerName == "RoboBall")
		{
			playerSpeed = 7.5f;
			player = transform.Find("RoboBall").gameObject;
			playerCharacter = transform.Find("RoboBall/RoboBall").gameObject;
			playerCharacterEyes = transform.Find("RoboBall/RoboBallEyes").gameObject;
			// This character has no mouth child, so the mouth is null; WonGame, LostGame, Happy
			// and Sad check for that before touching the mouth renderer.
			playerCharacterMouth = null;
		}
		else if (playerName == "SolarBall")
		{
			playerSpeed = 10;
			playerCharacter = transform.Find("SolarBall/SolarBall").gameObject;
			playerCharacterEyes = transform.Find("SolarBall/SolarBallEyes").gameObject;
			playerCharacterMouth = transform.Find("SolarBall/SolarBallMouth").gameObject;
		}
		
		charEyesRend = playerCharacterEyes.GetComponent<Renderer>();
		if (playerCharacterMouth != null)
			charMouthRend = playerCharacterMouth.GetComponent<Renderer>();
			
		// The Animation component sits on the parent of the character mesh, the same object whose
		// path holds the eyes and mouth.
		charAnim = playerCharacter.transform.parent.GetComponent<Animation>();
		
		// Both X values start at the spawn position, so the first frame's direction test compares
		// against where the character began.
		currentPositionX = transform.position.x;
		lastPositionX = transform.position.x;
	}
	
	public virtual void Update()
	{
		if (ballToFollow != null)
		{
			// Moves only along X, by at most playerSpeed per second; at speed 10 and a 0.02 s
			// frame it steps up to 0.2 units toward the ball's X.
			transform.position = Vector3.MoveTowards(transform.position, new Vector3(ballToFollow.transform.position.x, transform.position.y, transform.position.z), playerSpeed * Time.deltaTime);
			
			// lastPositionX now holds this frame's X while currentPositionX still holds last
			// frame's, so the tests below compare new against old to find the direction of motion.
			lastPositionX = transform.position.x;
			
			// True when the character is right of the ball or moved left this frame. KeeperBall
			// then rolls at 500 degrees per second, RoboBall does nothing, and FroBall gets a push
			// of +2 along its local X. The next branch mirrors this with opposite signs.
			if (transform.position.x > ballToFollow.transform.position.x || lastPositionX < currentPositionX)
			{
				if (playerName == "KeeperBall")
				{
					playerCharacter.transform.Rotate(500 * Time.deltaTime, 0, 0);
					playerCharacterEyes.transform.Rotate(500 * Time.deltaTime, 0, 0);
					playerCharacterMouth.transform.Rotate(500 * Time.deltaTime, 0, 0);
				}
				else if (playerName == "RoboBall")
				{}
				else if (playerName == "FroBall")			
					froBallExtraMovement = 2;
			}
			else if (transform.position.x < ballToFollow.transform.position.x || lastPositionX > currentPositionX)
			{
				if (playerName == "KeeperBall")
				{
					playerCharacter.transform.Rotate(-500 * Time.deltaTime, 0, 0);
					playerCharacterEyes.transform.Rotate(-500 * Time.deltaTime, 0, 0);
					playerCharacterMouth.transform.Rotate(-500 * Time.deltaTime, 0, 0);
				}
				else if (playerName == "RoboBall")
				{}
				else if (playerName == "FroBall")			
					froBallExtraMovement = -2;
			}
			// Stored after the tests so that next frame's comparison uses this frame's final
			// position.
			currentPositionX = transform.position.x;
		}
		
		// Only FroBall ever sets this value, so for the other characters it stays 0 and the
		// translation moves nothing.
		transform.Translate(new Vector3(froBallExtraMovement, 0, 0) * Time.deltaTime);
		// Moves the push one step toward zero each frame; with a decay of 0.5, a push of 2 goes
		// 1.5, 1, 0.5, 0 and then stays at 0.
		if (froBallExtraMovement >= 0)
		{
			if (froBallExtraMovement > 0)
				froBallExtraMovement = froBallExtraMovement - froBallMovementDecay;
		}
		else
			froBallExtraMovement = froBallExtraMovement + froBallMovementDecay;
		
		// Runs after following and drift, so neither can carry the character past its edge. The
		// limits are ±4 for KeeperBall, ±3.75 for FroBall and SolarBall, and ±3.5 for RoboBall.
		if (playerName == "KeeperBall")
		{	
			if (transform.position.x > 4)
				transform.position = new Vector3(4, transform.position.y, transform.position.z);
		}
		else if (playerName == "FroBall")
		{
			if (transform.position.x > 3.75f)
				transform.position = new Vector3(3.75f, transform.position.y, transform.position.z);
		}
		else if (playerName == "SolarBall")
		{
			if (transform.position.x > 3.75f)
				transform.position = new Vector3(3.75f, transform.position.y, transform.position.z);
		}
		else if (playerName == "RoboBall")
		{
			if (transform.position.x > 3.5f)
				transform.position = new Vector3(3.5f, transform.position.y, transform.position.z);
		}
		
		if (playerName == "KeeperBall")
		{
			if (transform.position.x < -4)
				transform.position = new Vector3(-4, transform.position.y, transform.position.z);
		}
		else if (playerName == "FroBall")
		{
			if (transform.position.x < -3.75f)
				transform.position = new Vector3(-3.75f, transform.position.y, transform.position.z);
		}
		else if (playerName == "SolarBall")
		{
			if (transform.position.x < -3.75f)
				transform.position = new Vector3(-3.75f, transform.position.y, transform.position.z);
		}
		else if (playerName == "RoboBall")
		{
			if (transform.position.x < -3.5f)
				transform.position = new Vector3(-3.5f, transform.position.y, transform.position.z);
		}
	}
	
	public virtual void FollowBall(GameObject ball)
	{
		// A ball is taken only when none is being followed, so a second ball entering the trigger
		// is ignored until the first is dropped.
		if (ballToFollow == null)
			ballToFollow = ball;
	}
	
	public virtual void UnfollowBall(GameObject ball)
	{
		// Clears the target only when the given ball is the one being followed; contact with any
		// other ball leaves it in place.
		if (ball == ballToFollow)
			ballToFollow = null;
	}
	
	public virtual void WonGame()
	{
		// WonGame and Happy both use offset 0.45, and LostGame and Sad both use 1.7. Happy and Sad
		// put eyes and mouth back to (1, 1) after three seconds.
		charEyesRend.material.SetTextureOffset("_MainTex", new Vector2(0.45f, 0));
		if (playerCharacterMouth != null)
			charMouthRend.material.SetTextureOffset("_MainTex", new Vector2(0.45f, 0));
			
		// Plays the clip by this name whatever playerName is, so the parent's Animation must hold
		// a clip with this name.
		charAnim.Play("NinoLaVidaWin");
	}
	
	public virtual void LostGame()
	{
		charEyesRend.material.SetTextureOffset("_MainTex", new Vector2(1.7f, 0));
		if (playerCharacterMouth != null)
			charMouthRend.material.SetTextureOffset("_MainTex", new Vector2(1.7f, 0));
			
		charAnim.Play("NinoLaVidaLose");
	}
	
	/// <summary>
	/// Must be started with StartCoroutine; the wait keeps the offset for three seconds before it
	/// is reset.
	/// </summary>
	public virtual IEnumerator Happy()
	{
		charEyesRend.material.SetTextureOffset("_MainTex", new Vector2(0.45f, 0));
		if (playerCharacterMouth != null)
			charMouthRend.material.SetTextureOffset("_MainTex", new Vector2(0.45f, 0));
			
		yield return new WaitForSeconds(3);
		charEyesRend.material.SetTextureOffset("_MainTex", new Vector2(1, 1));
		if (playerCharacterMouth != null)
			charMouthRend.material.SetTextureOffset("_MainTex", new Vector2(1, 1));
	}
	
	public virtual IEnumerator Sad()
	{
		charEyesRend.material.SetTextureOffset("_MainTex", new Vector2(1.7f, 0));
		if (playerCharacterMouth != null)
			charMouthRend.material.SetTextureOffset("_MainTex", new Vector2(1.7f, 0));
			
		yield return new WaitForSeconds(3);
		charEyesRend.material.SetTextureOffset("_MainTex", new Vector2(1, 1));
		if (playerCharacterMouth != null)
			charMouthRend.material.SetTextureOffset("_MainTex", new Vector2(1, 1));
	}
}
