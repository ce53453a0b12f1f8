using UnityEngine;
using System.Collections;

/// <summary>
/// State 0 idles until IntroComplete sets state 1, which starts executeMove once; the object
/// destroys itself when the move ends.
/// </summary>
public class FieldZoneEnvironmentMove : MonoBehaviour {
	internal LevelManager levelManager;
	
	internal int state;
	
	public GameObject moleEmpty;
	public GameObject mole;
	public GameObject launcher;
	public GameObject ball;
	public GameObject doublePointsBall;
	public GameObject energySurgeBall;
	
	internal bool case1Started;
	
	internal float yRotation;
	internal float randomLauncherRotation;
	
	internal SoundScript sound;
	
	public AudioClip pop;
	public AudioClip soil;
	
	internal Animation anim;
	internal Renderer moleRenderer;
		
	public void Awake () {
		case1Started = false;
		state = 0;
	}
	
	public void Start () {
		levelManager = GameObject.Find("LevelSystem").GetComponent<LevelManager>(); 
		sound = GetComponent<SoundScript>();
		anim = GetComponent<Animation>();
		moleRenderer = mole.GetComponent<Renderer>();
	}

	public void Update () {
		switch (state){
		case 0:
		break;
		
		case 1:
		// case1Started keeps Update from starting a second executeMove on later frames while state
		// stays 1.
		if(!case1Started){
			StartCoroutine(executeMove());
			case1Started = true;
			}
		break;
		}
	}
	
	/// <summary>
	/// This runs after animation is applied each frame, so the random yaw survives the animation
	/// writing the rotation.
	/// </summary>
	public void LateUpdate() {
		if(state == 1){
			//keep the y rotation at the random launcher rotation since the root motion anim would otherwise change it
			Vector3 angles = moleEmpty.transform.localEulerAngles;
			angles.y = randomLauncherRotation;
			moleEmpty.transform.localEulerAngles = angles;
		}
	}

	public IEnumerator IntroComplete () {
		// The state check stops the move from being triggered again once it is already running.
		if(state == 0){
			yield return new WaitForSeconds(1);
			//state 1 is set to start the move
			state = 1;
			}
		}

	public IEnumerator executeMove () {
		//this function moves the mole from the totem according to the number
		//set in the inspector, and fires balls out of the launcher attached to
		//the mole
		
		//run the following script 5 times, a total of 5 moles added together
		//one mole will be seen when the font's eyes turn red and one ball is
		//fired each time
		for(int i = 0; i < 5; i++){
			//get a random rotation between 0 and 360 and set the mole empty object's
			//y rotation to it to make the ball(s) head in different trajectories,
			//an x & y trajectory will also be automatically set because of local values
			randomLauncherRotation = Random.Range (0,360);
			Vector3 localRotation = moleEmpty.transform.localEulerAngles;
			localRotation.y = randomLauncherRotation;
			moleEmpty.transform.localEulerAngles = localRotation;
			
			//set off the animation to instantly start, it will instantly start but due to the eyes
			//changing colors and the products(bomb, balls) shooting out when the eyes are completely
			//red ("mole") it will seem as though it is popping out after a little bit, but the ball and
			//eyes are doing the action first
			moleRenderer.material.mainTextureOffset = new Vector2(1.72f, 0);
			anim.Play ("FieldZoneEnvironmentMoveAnim");
						
			//stop the code until the eye animation is done, before this happens the eyes do not change color
			//and thus the illusion of spawning out of the launcher gets ruined, the ball(s) are invisible
			//but they spawn and run through the actual animation
			yield return new WaitForSeconds(0.5f);
			
			//set the mole/eyes mid texture
			moleRenderer.material.mainTextureOffset = new Vector2(1, 0);
			//a ball or balls will be added to the level which will need an end result to the level
			levelManager.ballCount = levelManager.ballCount + 1;
			
			//create a local value to hold balls or no balls in the next if statement
			//the level would need a bomb to be destroyed which is not implemented so
			//no bombs will be created, this variable "ballNumber" was used to determine
			//whether the bomb, double point ball, or normal ball would be shot out because
			//those three objects would've been in the same level and would all shoot out
			//of the launcher in this manner
			int ballNumber = Random.Range(1, 101);
			GameObject newBall = null;
			if(ballNumber <= 25){
				newBall = Instantiate(doublePointsBall, launcher.transform.position, launcher.transform.rotation);
			} else if (ballNumber > 25 && ballNumber <= 50){
				newBall = Instantiate(energySurgeBall, launcher.transform.position, launcher.transform.rotation);
			} else {
				newBall = Instantiate(ball, launcher.transform.position, launcher.transform.rotation);
			}
				
			// The force is relative to the launcher-aligned rotation, so the random yaw above sets
			// the ball's direction.
			newBall.GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * 250);
			
			//wait until the ball is shot out for a bit of time before the new one pops out
			yield return new WaitForSeconds(0.5f);
			//this eyes color will continue to be showed until the animation is over but on the totem
			//the eyes do not kick back to normal till the "wrong" state is determined hence the
			//empty colors
			moleRenderer.material.mainTextureOffset = new Vector2(1.45f, 0);
			
			//wait before starting the animation for "wrong" hitting
			yield return new WaitForSeconds(0.25f);
			
			//after 5 moles make the mole pop back into the same state and position as it was
			//when brought to this level
		}
		
		//here the mole has been showed that many times so it can run the intro state again
		//in reverse, the animation state is still the same, hence the reverse animation
		//there has been a positive speed before which must be negative now to run in reverse
		//and the animation time must be set to the end so because it automatically
		//starts at point 1 (0 distance)
		anim["FieldZoneEnvironmentMoveIntroAnim"].time = anim["FieldZoneEnvironmentMoveIntroAnim"].length;
		anim["FieldZoneEnvironmentMoveIntroAnim"].speed = -1;
		
		//run the animation
		anim.Play("FieldZoneEnvironmentMoveIntroAnim");
		
		//play soil sound after the animation starts
		sound.PlayInstantly(soil, 1);
			
		//stop the code until the animation is done
		yield return new WaitForSeconds(2);
		
		//the totem's intro state must be not set in motion any time
		//it is destroyed to not get in the way of other game processes
		//because the totem may return multiple/loop times during the level
		Destroy(gameObject);
	}
	
	public void PopSound () {
		sound.PlayInstantly(pop, 0.75f);
	}
	
	public void SoilSound () {
		sound.PlayInstantly(soil, 1);
	}
}
