/*
 * Each mouse release moves the T21 selector one step: locked, semi, auto, a second semi position
 * kept in t21_round, then back to locked. Each step plays the same cock sound.
 */
using UnityEngine;

public class t21_lock : MonoBehaviour {

	public static bool t21_locked = true; 
	public static bool t21_auto;
	public static bool t21_semi;
	public static bool t21_round;

	public AudioClip cock;

	void Start () {
		t21_locked=true; t21_auto=false; t21_semi=false; t21_round=false;
	}

	void OnMouseUp(){
		GameObject this_mesh = GameObject.Find ("t21_009_lock");
		Animation anim = this_mesh.GetComponent<Animation>();
		AudioSource sounds = this_mesh.GetComponent<AudioSource>();
		// Start and the initializers leave only t21_locked set, and each branch hands the one set
		// flag to the next, so exactly one branch runs per release.
		if(t21_locked==true) {
			t21_locked=false;
			t21_semi=true;
			t21_auto=false;
			anim.Play("t21_mode_locked-semi");
			sounds.PlayOneShot(cock);
		}
		else if(t21_semi==true){
			t21_auto=true;
			t21_semi=false;
			anim.Play("t21_mode_semi-auto");
			sounds.PlayOneShot(cock);
		}
		else if(t21_auto==true){
			t21_auto=false;
			t21_round=true;
			anim.Play("t21_mode_auto-semi");
			sounds.PlayOneShot(cock);
		}
		else if(t21_round==true){
			t21_round=false;
			t21_locked=true;
			anim.Play("t21_mode_semi-locked");
			sounds.PlayOneShot(cock);
		}
	}

}
