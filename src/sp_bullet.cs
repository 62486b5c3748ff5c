/*
 * Loads one shell into the shotgun tube when the bullet object is clicked. It replays the clone's
 * load animation and pulses the camera shake values. It also counts down
 * sp_reload_right_script.brojac to spawn a shake prefab, raises the tube count through
 * spas_bullets and plays the loading sound after a short delay. The public static
 * sp_shell_anim_run lets only one load run at a time; Shell_Load chains into Wait_Anim, which
 * clears it.
 */
using UnityEngine;
using System.Collections;

public class sp_bullet : MonoBehaviour {




	public static bool sp_loaded = false;

	void Start ()
	{
		// Both statics are reset when this component starts, so a fresh instance begins unloaded
		// and unblocked.
		sp_loaded = false;


		sp_shell_anim_run = false;

	}

	void UnistiME ()
	{
		Destroy (gameObject);
	}

	public void PrstGore ()
	{




	}

	public AudioClip Shells_In;
	public static bool sp_shell_anim_run;

	public void DodajMetak ()

	{
		


		var go5 = GameObject.Find ("sp_010_bullet(Clone)");
		Animation an = go5.GetComponent<Animation> ();




		// A load needs the clone's Animation, a tube that isn't full and no running load.
		// sp_shell_anim_run blocks further loads until Wait_Anim clears it, about 1.04 s later
		// (0.04 + 1).
		if (an != null && spas_bullets.full_sp == false && sp_shell_anim_run == false) {
			// Rewinding to 0 restarts the clip from its beginning even if it was mid-play, and
			// speed 2 plays it at double rate.
			an ["sp_bullet_anim"].normalizedTime = 0;
			an ["sp_bullet_anim"].speed = 2.0f;

			an.Play ("sp_bullet_anim");

			StartCoroutine (Shake ());




			// brojac is set to 2 in sp_reload_right_script.Start, so the first two loads after
			// that decrement it and queue the shake prefab; once it reaches 0, loads no longer
			// spawn it.
			if (sp_reload_right_script.brojac > 0) {
				sp_reload_right_script.brojac--;
				StartCoroutine (InstShakeAnim ());


				Debug.Log ("\t\t  brojac je " + sp_reload_right_script.brojac);


			}



			sp_shell_anim_run = true;
			GameObject go = GameObject.Find ("spas_gui_bullets");
			spas_bullets tc = go.GetComponent<spas_bullets> ();

			spas_bullets.inc_bulets_spas ();


			StartCoroutine (Shell_Load ());
		
			

		}



	}



	void OnMouseUp ()
	{



		DodajMetak ();

	}



	IEnumerator Shell_Load ()
	{


		// The sound waits 0.04 s after the animation starts, and only then does the 1 s unblock
		// timer in Wait_Anim begin.
		yield return new WaitForSeconds (0.04f);



		var bullet_go = GameObject.Find ("sp_010_bullet(Clone)");
		var sound = bullet_go.GetComponent<AudioSource> ();
		sound.PlayOneShot (Shells_In);
		StartCoroutine (Wait_Anim ());



	}


	IEnumerator Wait_Anim ()
	{
	
		yield return new WaitForSeconds (1);
		sp_shell_anim_run = false;

	

	}

	private Transform masterParent;

	IEnumerator InstShakeAnim ()
	{
		yield return new WaitForSeconds (0.3f);

		// A new ShakeShotgun is spawned only when no clone exists yet, placed at MasterParent's
		// position and parented to it.
		if (GameObject.Find ("ShakeShotgun(Clone)") == null) {
			masterParent = GameObject.Find ("MasterParent").transform;


			GameObject GO = (GameObject)Instantiate (Resources.Load ("Prefab/ShakeShotgun"), masterParent.position, Quaternion.identity);
			GO.transform.parent = masterParent;
		} else {
			StopCoroutine (InstShakeAnim ());
			Debug.Log ("\t\t\tSTOP COR");

		}



	}

	IEnumerator DestroyShake ()
	{
		yield return new WaitForSeconds (1.6f * 3);
		if (GameObject.Find ("ShakeShotgun(Clone)") != null) {
			
			GameObject ShakePhone = GameObject.Find ("ShakePhone(Clone)");
			Destroy (ShakePhone);


		} 
	}

	IEnumerator Shake ()
	{
		yield return new WaitForSeconds (0.09f);
		// Two-step pulse: after 0.09 s the shake is set to 0.18 and -1, then 0.13 s later eased to
		// 0.1 and 0, about 0.22 s in all.
		shakeRotate.rotateFloat = 0.18f;
		shakeRotate.rotate = -1.0f;
		yield return new WaitForSeconds (0.13f);
		shakeRotate.rotateFloat = 0.1f;
		shakeRotate.rotate = 0;


	}





}
