/*
 * A press pulls the T21 charging handle back and a release sends it forward. The statics record a
 * pull not yet closed by a valid release and whether a round is chambered. Pulling with a round
 * chambered ejects it: this costs one round, emits a Meci particle and plays a falling sound 0.55
 * s later.
 */
using UnityEngine;
using System.Collections;

public class t21_reload_script : MonoBehaviour {

	public static bool t21_reloaded = false;

	public static bool t21_OnceReloaded;

	public AudioClip Gun_Reload_Back;
	public AudioClip Gun_Reload_Fwd;
	public AudioClip Bull_Fall;
	GameObject MetakEff;

	void Start () {
		t21_reloaded=false;
		t21_OnceReloaded=false;

		MetakEff = GameObject.Find("Meci");
	}

	void BulletOn(){
		GameObject.Find ("BulletSprite").GetComponent<SpriteRenderer>().enabled=true;
	}
	void BulletOff(){
		GameObject.Find ("BulletSprite").GetComponent<SpriteRenderer>().enabled=false;
	}
	void MetakAnim(){
		MetakEff.GetComponent<ParticleSystem>().Emit(1);
	}

	void OnMouseDown(){

		shakeRotate.rotateFloat=0.11f;
		shakeRotate.rotate = 1.55f;

		GameObject this_mesh = GameObject.Find ("t21_009_reload_part");
		Animation anim = this_mesh.GetComponent<Animation>();
		AudioSource sounds = this_mesh.GetComponent<AudioSource>();

		// Restarts the back clip from its first frame at 0.9 speed, even if it is still playing.
		anim["t21_reload_part_back"].normalizedTime = 0;
		anim["t21_reload_part_back"].speed = 0.9f;
		anim.Play("t21_reload_part_back");
		sounds.PlayOneShot(Gun_Reload_Back);

		// a round is chambered: the pull throws it out
		if(t21_OnceReloaded && t21_reloaded==false && t21_bullets.Bullets_T21>=1){
			t21_reloaded=true;
			if(t21_bullets.Bullets_T21<=1){BulletOff();}
			else {BulletOn();}
			
			StartCoroutine("WaitCaure");
			StartCoroutine(Bullets_Fall());

			GameObject point_t21 = GameObject.Find("t21_gui_bullets");
			t21_bullets bullets_t21 = point_t21.GetComponent<t21_bullets>();
			bullets_t21.dec_bulets_t21();
		}
		
		// the first pull chambers a round
		if(t21_bullets.Bullets_T21 >= 1 && t21_reloaded==false && t21_OnceReloaded==false){
			t21_reloaded=true; t21_OnceReloaded=true;
		}
	}

	void OnMouseUp(){
		shakeRotate.rotateFloat=0.16f;
		shakeRotate.rotate = 0f;

		GameObject this_mesh = GameObject.Find ("t21_009_reload_part");
		Animation anim = this_mesh.GetComponent<Animation>();
		AudioSource sounds = this_mesh.GetComponent<AudioSource>();
		
		anim.Play("t21_reload_part_fwd");
		sounds.PlayOneShot(Gun_Reload_Fwd);

		// With the magazine out, reloaded stays set, and later pulls neither chamber nor eject
		// until a release comes with the magazine in and a round left.
		if(t21_reloaded==true && t21_clip_button.t21_clip==true && t21_bullets.Bullets_T21>=1){ 
			t21_reloaded=false; t21_OnceReloaded=true;
		}

		if(t21_OnceReloaded && t21_bullets.Bullets_T21>=1 && t21_clip_button.t21_clip){
			if(t21_bullets.Bullets_T21<=1){BulletOff();}
			else {BulletOn();}
		}
	}
	IEnumerator WaitCaure(){
		yield return new WaitForSeconds (0.06f);
		BulletOff();
		MetakAnim();
		
		yield return new WaitForSeconds (0.10f);
		if(t21_OnceReloaded){
			if(t21_bullets.Bullets_T21<1){BulletOff();}
			else {BulletOn();}
		}
	}
	IEnumerator Bullets_Fall(){
		yield return new WaitForSeconds (0.55f);
		GameObject.Find ("t21_009_reload_part").GetComponent<AudioSource>().PlayOneShot(Bull_Fall);
	}
}
