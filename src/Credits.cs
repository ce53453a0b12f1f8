/*
 * Runs a timed credits sequence. Awake hides every panel, and Start caches the Animation and,
 * after one second, starts PlayCredits. PlayCredits shows each panel in turn, plays CreditsPanel
 * in reverse, calls SetBack on the MainMenuScript found on the Canvas object, and destroys this
 * object.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Credits : MonoBehaviour
{
	public GameObject[] panel;
	internal Animation anim;
	
	public virtual void Awake()
	{
		for (var i = 0; i < panel.Length; i++)
		{
			panel[i].SetActive(false);
		}
	}
	
	public virtual IEnumerator Start()
	{
		anim = GetComponent<Animation>();
		
		yield return new WaitForSeconds(1f);
		StartCoroutine(PlayCredits());
	}
	
	public virtual IEnumerator PlayCredits()
	{
		int i;
		for (i = 0; i < panel.Length; i++)
		{
			panel[i].SetActive(true);
			anim.Play("CreditsOffScreen");
			yield return new WaitForSeconds(5f);
			anim.Play("CreditsOnScreen");
			yield return new WaitForSeconds(anim.clip.length * 2f);
			panel[i].SetActive(false);
		}
		
	 // Setting time to 1 and speed to -1 plays CreditsPanel backwards, starting from its
	 // one-second mark.
	 anim["CreditsPanel"].time = 1;
	 anim["CreditsPanel"].speed = -1;
	 anim.Play("CreditsPanel");
		
		yield return new WaitForSeconds(anim.clip.length * 2f);
		
		MainMenuScript mms = (MainMenuScript)(GameObject.Find("Canvas").gameObject.GetComponent(typeof(MainMenuScript)));
		
		mms.SetBack();
		
		Destroy(gameObject);
	}
	
	public virtual void Main()
	{
	}
}
