/*
 * Shows one of two panels by comparing the current month and year with a fixed cutoff: before it
 * the time-up panel is removed, otherwise the time-left panel is. Once the button has stored the
 * flag, later starts before the cutoff destroy the whole object.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class ReviewCopy : MonoBehaviour {
	
	public GameObject timeLeftPanel;
	public GameObject timeUpPanel;
	public DateTime date;
	int currentMonth;
	int currentYear;
	Animation anim;

	public void Start(){
		anim = GetComponent<Animation>();
		date = DateTime.Now;
		currentMonth = date.Month;
		currentYear = date.Year;
		if(currentMonth < 11 && currentYear <= 2015){
			Destroy(timeUpPanel);
			if(PlayerPrefs.GetInt("ReviewCopy") == 1)
				Destroy(gameObject);
		}
		else
			Destroy(timeLeftPanel);
	}
	
	public void Button(){
		StartCoroutine(ButtonPressed());
	}
	
	public IEnumerator ButtonPressed(){
		PlayerPrefs.SetInt("ReviewCopy", 1); 
		PlayerPrefs.Save();
		// Starting at time 1 with speed -1 runs the clip backwards, and the wait of twice its
		// length comes before the object is destroyed.
		anim["ReviewCanvasAnim"].time = 1;
		anim["ReviewCanvasAnim"].speed = -1;
		anim.Play("ReviewCanvasAnim");
		yield return new WaitForSeconds(anim.clip.length * 2);
		Destroy(gameObject);
	}
}
