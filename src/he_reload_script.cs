/*
 * HK charging handle. A press shakes the view and plays the back clip. If a round is chambered it
 * is thrown out and hekler_bullets is lowered; otherwise a loaded magazine chambers one. A release
 * plays the forward clip. hekler_bullets clears he_OnceReloaded when the count hits 0 or is set to
 * full.
 */
using UnityEngine;

public class he_reload_script : MonoBehaviour {

	public static bool he_OnceReloaded;

	public AudioClip Gun_Reload_Back;
	public AudioClip Gun_Reload_Fwd;

	void OnMouseDown(){

		shakeRotate.rotateFloat=0.11f;
		shakeRotate.rotate = 1.55f;

		GameObject this_mesh = GameObject.Find ("he_008_reload_part");
		this_mesh.GetComponent<Animation>().Play("he_reload_part_back");
		this_mesh.GetComponent<AudioSource>().PlayOneShot(Gun_Reload_Back);

		// a round is chambered: the pull throws it out
		if(he_OnceReloaded){
			GameObject.Find ("Meci").GetComponent<ParticleSystem>().Emit(1);
			hekler_bullets bullets_he = GameObject.Find("hekler_gui_bullets").GetComponent<hekler_bullets>();
			bullets_he.dec_bulets_he();
		}
		// rounds in the magazine: the pull chambers one
		else if(hekler_bullets.Bullets_HE>=1){
			he_OnceReloaded=true;
		}
	}

	void OnMouseUp(){
		shakeRotate.rotateFloat=0.16f;
		shakeRotate.rotate = 0f;

		GameObject this_mesh = GameObject.Find ("he_008_reload_part");
		this_mesh.GetComponent<Animation>().Play("he_reload_part_fwd");
		this_mesh.GetComponent<AudioSource>().PlayOneShot(Gun_Reload_Fwd);
	}
}
