/*
 * Fills the stats page from saved preferences when it opens, and enables only the milestone
 * buttons whose saved flag is 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class MilestonesPage : MonoBehaviour 
{
	public Text winsText;
	public Text losesText;
	public Text drawsText;
	public Text goalsScoredText;
	public Text goalsConcededText;
	public Button keeperBallMilestone;
	public Button froBallMilestone;
	public Button solarBallMilestone;
	public Button roboBallMilestone;
	public Button twiceAsManyMilestone;
	
	public virtual void Start()
	{
		// MatchSettings.Start seeds each of these keys to 0 when absent, so a fresh install shows
		// 0 for every count.
		winsText.text = PlayerPrefs.GetInt("Wins").ToString();
		losesText.text = PlayerPrefs.GetInt("Loses").ToString();
		drawsText.text = PlayerPrefs.GetInt("Draws").ToString();
		goalsScoredText.text = PlayerPrefs.GetInt("GoalsScored").ToString();
		goalsConcededText.text = PlayerPrefs.GetInt("GoalsConceded").ToString();

		// The keeper button reads the NinoLaVidaMilestone key. For every button, any value other
		// than 1, including 0 for a missing key, leaves it disabled.
		if (PlayerPrefs.GetInt("NinoLaVidaMilestone") == 1)
			keeperBallMilestone.interactable = true;
		else
			keeperBallMilestone.interactable = false;
		if (PlayerPrefs.GetInt("FroBallMilestone") == 1)
			froBallMilestone.interactable = true;
		else
			froBallMilestone.interactable = false;
		if (PlayerPrefs.GetInt("SolarBallMilestone") == 1)
			solarBallMilestone.interactable = true;
		else
			solarBallMilestone.interactable = false;
		if (PlayerPrefs.GetInt("RoboBallMilestone") == 1)
			roboBallMilestone.interactable = true;
		else
			roboBallMilestone.interactable = false;
		if (PlayerPrefs.GetInt("TwiceAsManyMilestone") == 1)
			twiceAsManyMilestone.interactable = true;
		else
			twiceAsManyMilestone.interactable = false;
	}
}
