/*
 * Handles the shotgun pump on the right reload part, started by a press, by ReloadBack or by a
 * device shake detected from the accelerometer. Each RepetirFun call alternates on
 * reload_part_back_sp. The back stroke plays the back animations, ejects a shell or live round as
 * particle and sprite effects, and may lower the ammo through spas_bullets. The forward stroke
 * plays them in reverse and sets sp_OnceReloaded. The pump state lives in public statics reset in
 * Start, and brojac starts at 2 there.
 */
using UnityEngine;
using System.Collections;

public class sp_reload_right_script : MonoBehaviour
{

	public static bool sp_reloaded = false;
	public static bool sp_OnceReloaded;
	public static bool shell_ejected_sp;
	public static bool reload_part_back_sp;


	public AudioClip Gun_Reload_Back;
	public AudioClip Gun_Reload_Fwd;
	public AudioClip Locked;
	public AudioClip Shells_falls;
	public AudioClip Bullets_Falls;
	private GameObject CauraEff;
	private GameObject MetakEff;
	private GameObject DummyBullet;
	private GameObject DummyShell;

	public static int brojac;


	void OnEnable ()
	{
		
		MetakEff = GameObject.Find ("Meci");
		CauraEff = GameObject.Find ("Caure");
		DummyBullet = GameObject.Find ("Metak11");
		// The dummy round and shell sprites start hidden; RepetirFun shows them, and the WaitCaure
		// coroutines hide them 0.145 s later.
		DummyBullet.GetComponent<SpriteRenderer> ().enabled = false;

		DummyShell = GameObject.Find ("Caura11");
		DummyShell.GetComponent<SpriteRenderer> ().enabled = false;




		// After 1.6 × 3 = 4.8 s, a ShakePhone clone is destroyed if a ShakeShotgun clone still
		// exists.
		StartCoroutine (DestroyShake ());




	}






	IEnumerator DestroyShake ()
	{
		yield return new WaitForSeconds (1.6f * 3);
		if (GameObject.Find ("ShakeShotgun(Clone)") != null) {

			GameObject ShakePhone = GameObject.Find ("ShakePhone(Clone)");
			Destroy (ShakePhone);


		} 
	}



	void MetakAnim ()
	{

		MetakEff.GetComponent<ParticleSystem> ().Emit (1);

	}

	void ShellsAnim ()
	{

		CauraEff.GetComponent<ParticleSystem> ().Emit (1);

	}


	private float lowPassFilterFactor;
	private Vector3 lowPassValue = Vector3.zero;


	private Vector3 acceleration;
	private Vector3 deltaAcceleration;
	private float accelerometerUpdateInterval = 1.0f / 60.0f;
	private float lowPassKernelWidthInSeconds = 1.0f;

	private float shakeDetectionThreshold = 3.0F;


	void Start ()
	{
		// With 1/60 s over a 1 s kernel the factor is about 0.0167, so each frame the filtered
		// value moves about 1.7% of the way toward the new reading.
		lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
		lowPassValue = Input.acceleration;


		moved = false;

		// sp_bullet.DodajMetak counts brojac down, one per load.
		brojac = 2;

		sp_reloaded = false;
		sp_OnceReloaded = false;
		reload_part_back_sp = false;
		shell_ejected_sp = false;



	}

	bool shakeMoze = true;

	bool moved;

	void Update ()
	{


	
		acceleration = Input.acceleration;
		lowPassValue = Vector3.Lerp (lowPassValue, acceleration, lowPassFilterFactor);
		// The reading minus its slow average cancels steady gravity, leaving only sudden changes.
		deltaAcceleration = acceleration - lowPassValue;



		// Comparing the squared length with 3 means the change must be at least about 1.73 (√3) in
		// acceleration units.
		if (deltaAcceleration.sqrMagnitude >= shakeDetectionThreshold) {
			
			Debug.Log ("Shake event detected at time " + Time.time);

			// shakeMoze debounces shakes: further ones are ignored for 0.275 s until ShakeOk sets
			// it back.
			if (shakeMoze == true) {
				shakeMoze = false;
				StartCoroutine (ShakeOk ());
				RepetirFun ();

			}


		}


	}


	IEnumerator ShakeOk ()
	{
		yield return new WaitForSeconds (0.275f);
		shakeMoze = true;
	}




	public void ReloadFwd ()
	{
		

	}

	public void ReloadBack ()
	{
		RepetirFun ();


	}



	void OnMouseDown ()
	{
		RepetirFun ();

	}




	void RepetirFun ()
	{

		var right_go = GameObject.Find ("sp_010_reload_part_right");
		var anim = right_go.GetComponent<Animation> ();

		var left_go = GameObject.Find ("sp_010_reload_part_left");
		var anim2 = left_go.GetComponent<Animation> ();


		var rightS = right_go.GetComponent<AudioSource> ();



		// Every pump checks the shared shot counter; at 10 or more shots it calls
		// main_init.SarzerReklama and resets the counter.
		if (sp_trigger.P >= 10) {
			
			main_init.SarzerReklama ();
			sp_trigger.P = 0;

		}




		// Back stroke: the shake is tilted by 1.7 and both parts animate back.
		if (reload_part_back_sp == false) {
			
			shakeRotate.rotateFloat = 0.15f;
			shakeRotate.rotate = 1.7f;


			anim ["sp_reload_part_right_back"].normalizedTime = 0;
			anim ["sp_reload_part_right_back"].speed = 1;
			anim.Play ("sp_reload_part_right_back");

			anim2.Play ("sp_reload_part_left_back");	



			rightS.PlayOneShot (Gun_Reload_Back);

			// sp_reloaded is set only while the clip is in.
			if(sp_clip_button.sp_clip)
				sp_reloaded = true;

			reload_part_back_sp = true;

			// The first back stroke after a shot, before any forward stroke, ejects a live round
			// (WaitCaure2 and Bullets) when rounds remain and a shell (WaitCaure and Shells)
			// otherwise.
			if (sp_trigger.sp_clicked && sp_OnceReloaded == false) {



				if (spas_bullets.Bullets_SP >= 1) {

					StartCoroutine ("WaitCaure2");


					StartCoroutine (Bullets ());
				}


				else {

					if (spas_bullets.Bullets_SP >= 1) {
						DummyShell.GetComponent<SpriteRenderer> ().enabled = true;

					}

					StartCoroutine ("WaitCaure");


					StartCoroutine (Shells ());
				}







          

				if (sp_trigger.sp_clicked == false) {

					if (spas_bullets.Bullets_SP >= 1) {
						DummyBullet.GetComponent<SpriteRenderer> ().enabled = true;

					}

					StartCoroutine ("WaitCaure");
					StartCoroutine (Shells ());


				}



				anim ["sp_reload_part_right_back"].normalizedTime = 0;
				anim ["sp_reload_part_right_back"].speed = 1;
				anim.Play ("sp_reload_part_right_back");

				anim2.Play ("sp_reload_part_left_back");	



				rightS.PlayOneShot (Gun_Reload_Back);


				// sp_clicked is cleared so the same shot is not handled again on a later stroke.
				sp_trigger.sp_clicked = false;








			}



			// Later back strokes with rounds left: without a shot since the last stroke,
			// dec_bulets_spas removes a round and a live round is ejected; after a shot, a shell
			// is ejected instead.
			if (sp_OnceReloaded == true && spas_bullets.Bullets_SP >= 1) {





				if (spas_bullets.Bullets_SP >= 1) {

					DummyBullet.GetComponent<SpriteRenderer> ().enabled = true;

				}


				if (sp_trigger.sp_clicked == false) {


					GameObject go = GameObject.Find ("spas_gui_bullets");
					spas_bullets tc = go.GetComponent<spas_bullets> ();
					tc.dec_bulets_spas ();
					sp_trigger.sp_clicked = false;


				}



				if (sp_trigger.sp_clicked) {


					if (spas_bullets.Bullets_SP >= 1) {
						DummyBullet.GetComponent<SpriteRenderer> ().enabled = true;

					}


					StartCoroutine ("WaitCaure");
					StartCoroutine (Shells ());

				}


				if (sp_trigger.sp_clicked == false) {

					if (spas_bullets.Bullets_SP >= 1) {
						DummyBullet.GetComponent<SpriteRenderer> ().enabled = true;

					}


					StartCoroutine ("WaitCaure2");

					StartCoroutine (Bullets ());
				}





				anim ["sp_reload_part_right_back"].normalizedTime = 0;
				anim ["sp_reload_part_right_back"].speed = 1;
				anim.Play ("sp_reload_part_right_back");

				anim2.Play ("sp_reload_part_left_back");	


				reload_part_back_sp = true;



				sp_trigger.sp_clicked = false;








			}





		} else if (reload_part_back_sp == true) {


			// Forward stroke: the shake eases back, the pump state resets and sp_OnceReloaded
			// becomes true.
			shakeRotate.rotateFloat = 0.11f;
			shakeRotate.rotate = 0;
			reload_part_back_sp = false;
			sp_reloaded = false;
			sp_OnceReloaded = true;
			sp_trigger.sp_clicked = false;

			if (spas_bullets.Bullets_SP >= 1) {
				DummyBullet.GetComponent<SpriteRenderer> ().enabled = true;

			}



			// Starting at normalizedTime 1 with speed -0.8 plays the back clip from end to start
			// at 80% rate, about 1.25 times its length.
			anim ["sp_reload_part_right_back"].normalizedTime = 1;
			anim ["sp_reload_part_right_back"].speed = -0.8f;
			anim.Play ("sp_reload_part_right_back");

			anim2.Play ("sp_reload_part_left_fwd");	




			rightS.PlayOneShot (Gun_Reload_Fwd);





			if (sp_reloaded == true && spas_bullets.Bullets_SP >= 1) {
				

				sp_trigger.sp_clicked = false;
				reload_part_back_sp = false;


				anim ["sp_reload_part_right_back"].normalizedTime = 1;
				anim ["sp_reload_part_right_back"].speed = -0.8f;
				anim.Play ("sp_reload_part_right_back");

				anim2.Play ("sp_reload_part_left_fwd");	


				rightS.PlayOneShot (Gun_Reload_Fwd);


			}
			if (sp_OnceReloaded == false) {

				sp_trigger.sp_clicked = false;
				reload_part_back_sp = false;
				sp_OnceReloaded = true;


				anim ["sp_reload_part_right_back"].normalizedTime = 1;
				anim ["sp_reload_part_right_back"].speed = -0.8f;
				anim.Play ("sp_reload_part_right_back");

				anim2.Play ("sp_reload_part_left_fwd");	


				rightS.PlayOneShot (Gun_Reload_Fwd);
			}



		}


	}

	IEnumerator WaitCaure ()
	{
		// After 0.145 s, one particle is emitted from the Caure system and the dummy round sprite
		// is hidden.
		yield return new WaitForSeconds (0.145f);

		ShellsAnim ();
		DummyBullet.GetComponent<SpriteRenderer> ().enabled = false;

		if (spas_bullets.Bullets_SP == 0) {
			DummyBullet.GetComponent<SpriteRenderer> ().enabled = false;
		}





	}

	IEnumerator WaitCaure2 ()
	{
		yield return new WaitForSeconds (0.145f);

		// The same 0.145 s delay here emits from the Meci system and hides the dummy shell sprite.
		MetakAnim ();
		DummyShell.GetComponent<SpriteRenderer> ().enabled = false;

		if (spas_bullets.Bullets_SP == 0) {
			DummyBullet.GetComponent<SpriteRenderer> ().enabled = false;
		}




	}



	IEnumerator Shells ()
	{
		// The falling sound comes 1.1 s after the stroke; Bullets plays its sound sooner, at 0.75
		// s.
		yield return new WaitForSeconds (1.1f);

		var trigger_go = GameObject.Find ("sp_010_trigger");
		var triggerSound = trigger_go.GetComponent<AudioSource> ();
		triggerSound.PlayOneShot (Shells_falls);


	}

	IEnumerator Bullets ()
	{
		yield return new WaitForSeconds (0.75f);

		var trigger_go = GameObject.Find ("sp_010_trigger");
		var triggerSound = trigger_go.GetComponent<AudioSource> ();
		triggerSound.PlayOneShot (Bullets_Falls);

	}







}
