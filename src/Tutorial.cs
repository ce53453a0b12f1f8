/*
 * Steps the player through a list of panels with a transition animation, then unlocks the first
 * milestone and hands control back to the level. Each step plays TutorialAnim backwards at double
 * speed from its end, waits the clip length, swaps the active panel and plays it forwards. Awake
 * must run before any step, since it hides all panels, shows panel 0 and resets the index.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Tutorial : MonoBehaviour {

	public GameObject[] panel;
	int panelNumber;
	MatchSettings matchSettings;
	LevelManager levelManager;
	public Canvas milestoneCanvas;
	public AudioClip select;
	MusicScript sound;
	Animation anim;

	public void Awake(){
		matchSettings = (MatchSettings)GameObject.Find("GameSystem").GetComponent(typeof(MatchSettings));
		levelManager = (LevelManager)GameObject.Find("LevelSystem").GetComponent(typeof(LevelManager));
		for(int i = 0; i < panel.Length; i ++){
			panel[i].SetActive(false);
			// With two players every panel is turned 270 degrees about z.
			if(matchSettings.playerAmount == 2)
				panel[i].transform.localRotation = Quaternion.Euler(0,0,270);
		}
		panel[0].SetActive(true);
		panelNumber = 0;
	}

	public void Start(){
		sound = (MusicScript)GetComponent(typeof(MusicScript));
		anim = GetComponent<Animation>();
	}

	public void SetNextPanel(){
		StartCoroutine(NextPanel());
	}

	public IEnumerator NextPanel(){
		sound.PlayInstantly(select, 0.75f);
		anim["TutorialAnim"].time = 1;
		anim["TutorialAnim"].speed = -2;
		anim.Play("TutorialAnim");
		yield return new WaitForSeconds(anim.clip.length);
		panel[panelNumber].SetActive(false);
		panelNumber ++;
		panel[panelNumber].SetActive(true);
		anim["TutorialAnim"].time = 0;
		anim["TutorialAnim"].speed = 2;
		anim.Play("TutorialAnim");
	}

	public void SetNoPanel(){
		StartCoroutine(NoPanel());
	}

	public IEnumerator NoPanel(){
		anim["TutorialAnim"].time = 1;
		anim["TutorialAnim"].speed = -2;
		anim.Play("TutorialAnim");
		yield return new WaitForSeconds(anim.clip.length);
		panel[panelNumber].SetActive(false);
		// Skipping jumps straight to the panel at index 12, so the array needs at least 13
		// entries.
		panelNumber = 12;
		panel[panelNumber].SetActive(true);
		anim["TutorialAnim"].time = 0;
		anim["TutorialAnim"].speed = 2;
		anim.Play("TutorialAnim");
	}

	public void SetExit(){
		StartCoroutine(Exit());
	}

	public IEnumerator Exit(){
		anim["TutorialAnim"].time = 1;
		anim["TutorialAnim"].speed = -2;
		anim.Play("TutorialAnim");
		yield return new WaitForSeconds(anim.clip.length);
		Canvas newMilestone = null;	
		// The new canvas reports milestone 0, the milestone flag is saved, and level state 1 is
		// set before the tutorial object is destroyed.
		newMilestone = Instantiate(milestoneCanvas);
		((Milestone)newMilestone.GetComponent(typeof(Milestone))).MilestoneUnlocked(0);
		PlayerPrefs.SetInt("NinoLaVidaMilestone", 1); 
		PlayerPrefs.Save();
		levelManager.state = 1;
		Destroy(gameObject);
	}
}
