/*
 * Runs the MP7 charging handle. Pressing pulls it back and either makes the first cock or ejects
 * the chambered round and takes one off the count. Releasing pushes it forward and updates the
 * chambered-bullet sprite. mp_reloaded marks a pull not yet completed, and mp_OnceReloaded marks a
 * chambered round. Both flags are static and are also read or cleared by mp7_bullets and
 * mp_clip_script.
 */
using UnityEngine;
using System.Collections;

public class mp_reload : MonoBehaviour {

	public static bool mp_reloaded = false;

	public static bool mp_OnceReloaded;

	public AudioClip Gun_Reload_Back;
	public AudioClip Gun_Reload_Fwd;
	public AudioClip Bull_Fall;
	GameObject MetakEff;

	void Start () {
		mp_reloaded=false;
		mp_OnceReloaded=false;

		// The object named Meci is looked up once here, and its particle system emits one particle
		// for each ejection.
		MetakEff = GameObject.Find("Meci");

	}

	void BulletOn(){
		GameObject bullet_mp7 = GameObject.Find ("BulletSprite");
		SpriteRenderer  geto = bullet_mp7.GetComponent<SpriteRenderer>();
		geto.enabled=true;
	}
	void BulletOff(){
		GameObject bullet_mp7 = GameObject.Find ("BulletSprite");
		SpriteRenderer  geto = bullet_mp7.GetComponent<SpriteRenderer>();
		geto.enabled=false;
	}
	void MetakAnim(){
		MetakEff.GetComponent<ParticleSystem>().Emit(1);
	}

	void OnMouseDown(){

		shakeRotate.rotateFloat=0.11f;
		shakeRotate.rotate = 1.55f;

		GameObject this_mesh = GameObject.Find ("mp_012_reload_part");
		Animation anim = this_mesh.GetComponent<Animation>();
		AudioSource sounds = this_mesh.GetComponent<AudioSource>();

		// Rewinding to 0 restarts the pull-back animation even if it is still playing, and it
		// plays at 0.9 speed.
		anim["mp_reload_part_back"].normalizedTime = 0;
		anim["mp_reload_part_back"].speed = 0.9f;
		anim.Play("mp_reload_part_back");
		sounds.PlayOneShot(Gun_Reload_Back);

		// Dama metak!
		if(mp_OnceReloaded && mp_reloaded==false && mp7_bullets.Bullets_MP7>=1){
			mp_reloaded=true;
			if(mp7_bullets.Bullets_MP7<=1){BulletOff();}
			else {BulletOn();}
			sounds.PlayOneShot(Gun_Reload_Back);
			
			StartCoroutine("WaitCaure");
			StartCoroutine(Bullets_Fall());

			GameObject point_mp7 = GameObject.Find("mp7_gui_bullets"); // we looking for object named 'mp7_gui_bullets'
			mp7_bullets bullets_mp7 = point_mp7.GetComponent<mp7_bullets>();
			bullets_mp7.dec_bulets_mp7();
		}
		
		// Praveda!
		if((mp7_bullets.Bullets_MP7 >= 1 && mp_reloaded==false && mp_OnceReloaded==false)){
			sounds.PlayOneShot(Gun_Reload_Back);
			mp_reloaded=true; mp_OnceReloaded=true;
		}
	}

	void OnMouseUp(){
		shakeRotate.rotateFloat=0.16f;
		shakeRotate.rotate = 0f;

		
		GameObject this_mesh = GameObject.Find ("mp_012_reload_part");
		Animation anim = this_mesh.GetComponent<Animation>();
		GameObject reload_panel = GameObject.Find ("mp_012_reload_part_panel");
		Animation anim_Re_Panel = reload_panel.GetComponent<Animation>();
		AudioSource sounds = this_mesh.GetComponent<AudioSource>();
		
		anim.Play("mp_reload_part_fwd");
		sounds.PlayOneShot(Gun_Reload_Fwd);

		// Dama metak!
		if(mp_reloaded==true && mp_clip_script.mp_clip==true && mp7_bullets.Bullets_MP7>=1){ 
			mp_reloaded=false; mp_OnceReloaded=true;
		}

		// Praveda!
		if(mp_OnceReloaded && mp7_bullets.Bullets_MP7>=1 && mp_clip_script.mp_clip){
			if(mp7_bullets.Bullets_MP7<=1){BulletOff();}
			else {BulletOn();}
		}
	}
	/// <summary>
	/// After 0.06 s this hides the sprite and emits the ejected case. After another 0.10 s it shows
	/// the sprite again if a round is still chambered and the count is at least 1.
	/// </summary>
	IEnumerator WaitCaure(){
		yield return new WaitForSeconds (0.06f);
		BulletOff();
		MetakAnim();
		
		yield return new WaitForSeconds (0.10f);
		if(mp_OnceReloaded){
			if(mp7_bullets.Bullets_MP7<1){BulletOff();}
			else {BulletOn();}
		}
	}
	/// <summary>
	/// The falling sound plays 0.55 s after an ejection.
	/// </summary>
	IEnumerator Bullets_Fall(){
		yield return new WaitForSeconds (0.55f);
		GameObject hs_go = GameObject.Find ("mp_012_reload_part");
		AudioSource mps = hs_go.GetComponent<AudioSource>();
		mps.PlayOneShot(Bull_Fall);
	}
}
