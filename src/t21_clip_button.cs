/*
 * Each click toggles the T21 magazine out or in, with animation, sound and shakeRotate values. It
 * also sets the round count through t21_bullets, so a chambered round is the only one that remains
 * after removal.
 */
using UnityEngine;
using System.Collections;

public class t21_clip_button : MonoBehaviour {

	public static bool t21_clip = false;

	public AudioClip clip_in;
	public AudioClip clip_out;

	void Start () {
		t21_clip = false;
	}

	void OnMouseDown(){
		
		GameObject this_mesh = GameObject.Find ("t21_009_clip_full");
		Animation anim = this_mesh.GetComponent<Animation>();
		AudioSource sounds = this_mesh.GetComponent<AudioSource>();

		GameObject point_t21 = GameObject.Find("t21_gui_bullets");
		t21_bullets bullets_t21 = point_t21.GetComponent<t21_bullets>();

		if(t21_clip){
			t21_clip = false;
			anim.Play("t21_clip_down");
			sounds.PlayOneShot(clip_out);
			shakeRotate.rotateFloat=0.12f;
			shakeRotate.rotate = -0.5f;
			///// RateBox spawn /////////////////////////////////
			if(t21_trigger.P >= t21_bullets.max_bullets * 4){
				GameObject.Find("_init").SendMessage("SarzerReklama");
				t21_trigger.P=0;
			}

			bullets_t21.set_bulets_t21(0);

			if(t21_reload_script.t21_OnceReloaded){
				bullets_t21.set_bulets_t21(1);
			}
		}
		else {
			anim.Play("t21_clip_up");
			t21_clip =true;
			sounds.PlayOneShot(clip_in);
			StartCoroutine(Shake());

			// An empty gun goes to 30, which equals max and so clears OnceReloaded, and a fresh
			// pull is then needed. A chambered round plus a full magazine gives 31.
			if(t21_bullets.Bullets_T21 ==0 ){
				bullets_t21.set_bulets_t21(t21_bullets.max_bullets);
			}
			else if(t21_bullets.Bullets_T21 ==1 ){
				bullets_t21.set_bulets_t21(31);
			}
		}
	}

	IEnumerator Shake(){
	yield return new WaitForSeconds (0.144f);
	shakeRotate.rotateFloat=0.09f;
	shakeRotate.rotate = 1.25f;
	yield return new WaitForSeconds (0.13f);
	shakeRotate.rotateFloat=0.2f;
	shakeRotate.rotate = 0f;
	}
}
