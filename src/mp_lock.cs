/*
 * Each click release moves the MP7 fire selector through four states held in static flags, and
 * each step plays its own animation and the cock sound.
 */
using UnityEngine;

public class mp_lock : MonoBehaviour {

	public static bool mp_locked = true; 
	public static bool mp_auto;
	public static bool mp_semi;
	public static bool mp_round;

	public AudioClip cock;

	void Start () {
		mp_locked=true; mp_auto=false; mp_semi=false; mp_round=false;
	}

	void OnMouseUp(){
		GameObject this_mesh = GameObject.Find ("mp_012_lock");
		Animation anim = this_mesh.GetComponent<Animation>();
		AudioSource sounds = this_mesh.GetComponent<AudioSource>();
		// The order is locked, semi, auto, round, locked. In the round state all three other flags
		// are false, so only the last branch matches and the selector locks again.
		if(mp_locked==true) {
			mp_locked=false;
			mp_semi=true;
			mp_auto=false;
			anim.Play("mp_mode_locked-semi");
			sounds.PlayOneShot(cock);
		}
		else if(mp_semi==true){
			mp_auto=true;
			mp_semi=false;
			anim.Play("mp_mode_semi-auto");
			sounds.PlayOneShot(cock);
		}
		else if(mp_auto==true){
			mp_auto=false;
			mp_round=true;
			anim.Play("mp_mode_auto-semi");
			sounds.PlayOneShot(cock);
		}
		else if(mp_semi==false && mp_round==true && mp_locked==false){
			mp_round=false;
			mp_locked=true;
			mp_semi=false;
			anim.Play("mp_mode_semi-locked");
			sounds.PlayOneShot(cock);
		}
	}

}
