/*
 * Runs an intro cutscene as a state machine over CG_state. X in CG_1 starts a timed coroutine of
 * sounds, sprites and text that steps the state to CG_5. There, R shows the last scenes and loads
 * Level1. Text goes through the typewriting component and hides after 5 seconds.
 */
using UnityEngine;
using System.Collections;

public class GameControl : MonoBehaviour {
	private enum CG_state {
		CG_1,
		CG_2,
		CG_3,
		CG_4,
		CG_5,
		CG_6,
		CG_7
	}
	//alll cg
	public AudioSource hansheng;
	public AudioSource naoling;
	public AudioSource painaoling;
	public AudioSource roudong;
	public AudioSource gazhi;
	public AudioSource posui;
	public AudioSource chuanxi;
	public AudioSource paobu;
	public AudioSource xintiao;
	public Sprite sence2;
	public Sprite sence3;
	public Sprite sence4;
	public Sprite sence5;
	public Sprite sence6;
	public GameObject ButtonR;
	private GameObject StartObj;

	private GameObject changesprite;
	private typewriting typetext;
	private CG_state currstate;
	private IEnumerator hiding;
	// Use this for initialization
	void Start () {
		currstate = CG_state.CG_1;
		changesprite = GameObject.Find ("sence_play");
		typetext = GetComponent<typewriting> ();
		PlaySound (hansheng, true);


	}
	void Update()
	{
		// X counts only in CG_1, so the sequence in waittime starts once.
		if (Input.GetKeyDown (KeyCode.X) && currstate==CG_state.CG_1) 
		{			
			currstate = CG_state.CG_2;
			// Disabling the Animator first keeps it from overriding the assigned sprite if it
			// animates it.
			changesprite.GetComponent<Animator>().enabled = false;
			changesprite.GetComponent<SpriteRenderer>().sprite= sence2;	
			PlaySound (naoling,true);
			StartCoroutine (waittime ());

		}
		// Set every frame, so ButtonR is visible exactly while the state is CG_5.
		if(currstate==CG_state.CG_5)
		{
			ButtonR.SetActive(true);
		}else{
			ButtonR.SetActive(false);
		}
		if (Input.GetKeyDown (KeyCode.R) && currstate==CG_state.CG_5) 
		{
			currstate = CG_state.CG_6;
			changesprite.GetComponent<SpriteRenderer>().sprite= sence5;
			StartCoroutine (waittime1 ());
			
		}
	}
	IEnumerator waittime1()
	{
		// From R: text at 1 s, scene 6 at 7 s, Level1 loads at 10 s.
		yield return new WaitForSeconds (1);
		Showtext("I must be out of my skull. What shall I do?");
		yield return new WaitForSeconds (6);
		changesprite.GetComponent<SpriteRenderer>().sprite= sence6;
		yield return new WaitForSeconds (3);
		Application.LoadLevel("Level1");
	}
	IEnumerator waittime()
	{
		// From X: CG_3 at 4 s, scene 3 at 7.5 s, CG_4 at 11.5 s, scene 4 and text at 15.5 s, CG_5
		// at 18.5 s.
		yield return new WaitForSeconds (4);
		currstate = CG_state.CG_3;
		SoundStop(hansheng);
		yield return new WaitForSeconds (3);
		PlaySound (painaoling,false);
		yield return new WaitForSeconds(0.5f);
		SoundStop(naoling);
		changesprite.GetComponent<SpriteRenderer>().sprite= sence3;
		yield return new WaitForSeconds (4);
		currstate = CG_state.CG_4;
		PlaySound (gazhi,false);
		yield return new WaitForSeconds(1f);
		PlaySound (roudong,true);
		yield return new WaitForSeconds(3f);
		changesprite.GetComponent<SpriteRenderer>().sprite= sence4;
		Showtext("What’s this?");
		yield return new WaitForSeconds (3);
		currstate = CG_state.CG_5;

	}
	public void PlaySound(AudioSource sound, bool setloop)
	{
		sound.Play();
		// A non-looping source plays once and stops on its own.
		sound.loop = setloop;
	}
	public void SoundStop(AudioSource sound)
	{
		sound.Stop();
	}
	private void Showtext(string text)
	{
		typetext.enabled = true;
		// Enabling typetext and setting Text shows the string; HideText disables it after the
		// delay.
		typetext.Text = text;
		// A new text stops the older hide timer, so each text shows for its own full time.
		if (hiding != null)
			StopCoroutine(hiding);
		hiding = HideText(5);
		StartCoroutine(hiding);
	}
	private IEnumerator HideText(int time)
	{
		yield return new WaitForSeconds(time);
		typetext.enabled = false;
	}
}
