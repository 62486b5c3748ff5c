/*
 * Machine gun magazine. Each press alternates out and in, tracked by the static clip flag that
 * Start clears. Taking it out empties bulletsNo_MG but keeps 1 when gizmo_MG reports a chambered
 * round. Putting it in loads 100, or 101 if that round remains, and plays a two-step shake.
 */
using UnityEngine;
using System.Collections;

public class clip_script_MG : MonoBehaviour {

	public static bool clip = false;

	public AudioClip clip_in;
	public AudioClip clip_out;

	void Start () {
		clip = false;
	}

	void OnMouseDown(){

		Animation anim = GetComponent<Animation>();
		AudioSource sounds = GetComponent<AudioSource>();

		bulletsNo_MG bullets_MG = GameObject.Find ("txt_bullets_num").GetComponent<bulletsNo_MG>();

		if(clip){
			clip = false;
			anim.Play("MG_clip_out");
			sounds.PlayOneShot(clip_out);
			shakeRotate.rotateFloat=0.12f;
			shakeRotate.rotate = -0.5f;

			/// set bullets to 0
			bullets_MG.set_bulets(0);

			if(gizmo_MG.OnceReloaded){
				bullets_MG.set_bulets(1);
			}
		}
		else {
			anim.Play("MG_clip_in");
			clip =true;
			sounds.PlayOneShot(clip_in);
			StartCoroutine(Shake());

			// Both checks run in order. After 0 becomes 100, the second check sees 100 and does
			// nothing.
			if(bulletsNo_MG.Bullets ==0 ){
				bullets_MG.set_bulets(100);
			}

			if(bulletsNo_MG.Bullets ==1 ){
				bullets_MG.set_bulets(101);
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
