/*
 * Shows one milestone by using milestoneNumber as a shared index into pics, texts and textSizes,
 * so all three arrays must line up and hold that index.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Milestone : MonoBehaviour 
{
	public Image milestonePic;
	public Text milestoneText;
	public Sprite[] pics;
	public String[] texts;
	public int[] textSizes;
	
	public virtual void MilestoneUnlocked(int milestoneNumber)
	{
		milestonePic.sprite = pics[milestoneNumber];
		milestoneText.text = texts[milestoneNumber];
		milestoneText.fontSize = textSizes[milestoneNumber];
	}
}
