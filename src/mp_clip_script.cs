/*
 * Each click toggles the MP7 magazine between removed and inserted, plays the matching animation
 * and sound, sets camera shake values and rewrites the shared round count. Removing the magazine
 * empties the count but keeps one round if one is chambered. Inserting refills to max_bullets, or
 * to one more than that when that one round remains. mp_clip is static, so mp_reload can check
 * whether a magazine is in.
 */
using UnityEngine;
using System.Collections;

public class mp_clip_script : MonoBehaviour {

	public static bool mp_clip = false;

	public AudioClip clip_in;
	public AudioClip clip_out;

	// Use this for initialization
	void Start () {
		mp_clip = false;
	}

	void OnMouseDown(){
		
		GameObject this_mesh = GameObject.Find ("mp_012_clip_full");
		Animation anim = this_mesh.GetComponent<Animation>();
		AudioSource sounds = this_mesh.GetComponent<AudioSource>();

		if(mp_clip){
			mp_clip = false;
			anim.Play("mp_clip_down");
			sounds.PlayOneShot(clip_out);
			shakeRotate.rotateFloat=0.12f;
			shakeRotate.rotate = -0.5f;
			///// RateBox spawn /////////////////////////////////
			if(mp_trigger.P >= mp7_bullets.max_bullets * 4){
				GameObject a = GameObject.Find("_init");
				a.SendMessage("SarzerReklama");
				mp_trigger.P=0;
			}

			/// set bullets to 0
			GameObject point_mp7 = GameObject.Find("mp7_gui_bullets"); // we looking for object named 'mp7_gui_bullets'
			mp7_bullets bullets_mp7 = point_mp7.GetComponent<mp7_bullets>();
			bullets_mp7.set_bulets_mp7(0);

			// The chambered round stays after the magazine comes out, so the count becomes 1.
			if(mp_reload.mp_OnceReloaded){
				bullets_mp7.set_bulets_mp7(1);
			}
		}
		else if(!mp_clip) {
			anim.Play("mp_clip_up");
			mp_clip =true;
			sounds.PlayOneShot(clip_in);
			StartCoroutine(Shake());


			GameObject point_mp7 = GameObject.Find("mp7_gui_bullets"); // we looking for object named 'mp7_gui_bullets'
			mp7_bullets bullets_mp7 = point_mp7.GetComponent<mp7_bullets>();
			
			if(mp7_bullets.Bullets_MP7 ==0 ){
				// set_bulets_mp7 with a full count also clears mp_OnceReloaded, so the handle must
				// be pulled again.
				bullets_mp7.set_bulets_mp7(mp7_bullets.max_bullets);
			}

			// This is reached only with the kept chambered round: a count of 1 becomes 31, a full
			// magazine plus the chamber. A refilled count of 30 does not match here.
			if(mp7_bullets.Bullets_MP7 ==1 ){
				bullets_mp7.set_bulets_mp7(31);
			}
		}
	}

	/// <summary>
	/// The shake swings to 1.25 after 0.144 s and returns rotate to 0 after another 0.13 s.
	/// </summary>
	IEnumerator Shake(){
	yield return new WaitForSeconds (0.144f);
	shakeRotate.rotateFloat=0.09f;
	shakeRotate.rotate = 1.25f;
	yield return new WaitForSeconds (0.13f);
	shakeRotate.rotateFloat=0.2f;
	shakeRotate.rotate = 0f;
	}
}
