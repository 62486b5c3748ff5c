/*
 * Fires the t21 gun while the mouse button is held over the trigger, limited by fireRate and the
 * fire-mode flags of t21_lock. A blocked pull, when the gun is not yet reloaded, has no clip, is
 * locked or has no rounds, only plays the pull-up animation and the Locked sound, once per press.
 * A real shot in Pucaj plays the muzzle effects and recoil, ejects a shell, counts shots in the
 * public static P and removes one round through t21_bullets. OnMouseUp ends the press and re-arms
 * the single-shot modes.
 */
using UnityEngine;
using System.Collections;


public class t21_trigger : MonoBehaviour {

	public static  bool t21_clicked = false;



	private float nextFire;
	private bool opalio_cekaj;

	public float fireRate = 2.1f;
	private bool opalio_single_ne_pucaj_vise;

	public AudioClip GunShot;
	public AudioClip Shells_falls;
	public AudioClip Locked;
	public AudioClip rel_fwd;


	private static bool pressed;


	private GameObject hg_go;
	private Animation bta;
	public static int P;


	private int bFired;
	private GameObject CauraEff;
	private GameObject DummyShell;



	void OnEnable ()
	{

		teloObj = GameObject.Find ("t21_009_empty");
		teloSnd = teloObj.GetComponent<AudioSource> ();



		t21_clicked = false;

		hg_go = GameObject.Find ("MasterParent");
		bta = hg_go.GetComponent<Animation> ();


		AudioPitch = GetComponent<AudioSource> ();
		CauraEff = GameObject.Find ("Caure");

		DummyShell = GameObject.Find ("CauraCev");
		DummyShell.GetComponent<SpriteRenderer> ().enabled = false;



	}

	private GameObject teloObj;
	private AudioSource teloSnd;


	/// <summary>
	/// AudioPitch is filled in OnEnable, which Unity runs before Start, so the volume can be set
	/// here.
	/// </summary>
	void Start ()
	{

		P = 0;
		bFired = 0;

		AudioPitch.volume = 0.35F;


	}

	void ShellsAnim ()
	{
		
		CauraEff.GetComponent<ParticleSystem> ().Emit (1);
	}

	public AudioSource AudioPitch;

	void OnMouseOver ()
	{
		var trigger_go = GameObject.Find ("t21_009_trigger");
		var sr3 = trigger_go.GetComponent<AudioSource> ();

		var anim = trigger_go.GetComponent<Animation> ();

		if (Input.GetButton ("Fire1") && Time.time > nextFire) {

			// Example: with the default fireRate of 2.1, a shot at Time.time 5 blocks the next
			// until after 7.1, even while the button stays held.
			nextFire = Time.time + fireRate;

			// pressed limits the blocked-pull feedback to once per press until OnMouseUp clears
			// it; the checks run in order, so only the first failing reason plays it.
			if (pressed == false) {


				pressed = true;






				if (t21_reload_script.t21_OnceReloaded == false) {

					anim.Play ("t21_trigger_pull_up");
					sr3.PlayOneShot (Locked);
				}

				else if (t21_clip_button.t21_clip == false) {

					anim.Play ("t21_trigger_pull_up");
					sr3.PlayOneShot (Locked);

				}




			
				else if (t21_lock.t21_locked == true) {
					anim.Play ("t21_trigger_pull_up");
					sr3.PlayOneShot (Locked);
				}

				else if (t21_bullets.Bullets_T21 == 0) {
					anim.Play ("t21_trigger_pull_up");
					sr3.PlayOneShot (Locked);
						




				}

			}




			// Semi and round fire once per press, because the flag stays set until OnMouseUp. Semi
			// and round are caught here, so only auto reaches the else branch and fires every
			// fireRate interval.
			if (t21_lock.t21_semi || t21_lock.t21_round)
                {



                    if (opalio_single_ne_pucaj_vise == false)
                     {



                        opalio_single_ne_pucaj_vise = true;
                        Pucaj();

                    



                }
            
            }


            else if (t21_lock.t21_auto || t21_lock.t21_round  || t21_lock.t21_semi)
            {
                Pucaj();


            }


        }

    }




	void Pucaj ()
	{


		// opalio_cekaj is set and cleared within this one call, so it guards only against reentry
		// during it.
		if (opalio_cekaj)
        {

			return;



		}

		opalio_cekaj = true;



		var trigger_go3 = GameObject.Find ("t21_009_trigger");
		var anim3 = trigger_go3.GetComponent<Animation> ();




		// A shot needs the lock off, one reload done and at least one round; otherwise nothing but
		// the flag handling runs.
		if (!t21_lock.t21_locked) {
			if (t21_reload_script.t21_OnceReloaded) {

				if (t21_bullets.Bullets_T21 >= 1) {
					transform.parent.Find ("eff_pucaj").GetComponent<ParticleSystem> ().Play ();

					// Any exception from a_PucajnEfekti is swallowed, so the rest of the shot
					// still runs.
					try
                    {
						_initScript_globalVar.a_PucajnEfekti ();


					} catch (System.Exception)
                    {

					}

					anim3.Play ("t21_trigger_pull_up");
					GameObject.Find ("BulletSprite").GetComponent<SpriteRenderer> ().enabled = false;

					teloSnd.Play ();








					StartCoroutine (Shells ());
					StartCoroutine (WaitAnim ());



					// P counts every shot for other scripts; bFired counts shots toward the smoke
					// effect.
					P = P + 1;
					bFired = bFired + 1;
					DummyShell.GetComponent<SpriteRenderer> ().enabled = true;


					// This runs before dec_bulets_t21, so a count of 1 means the last round is
					// being fired; smoke then plays only after more than 24 shots since the last
					// smoke, for example on the 25th.
					if (t21_bullets.Bullets_T21 == 1 && bFired > 24) {
						transform.parent.Find ("SmokeF").GetComponent<ParticleSystem> ().Play ();
						bFired = 0;
					}

					StartCoroutine ("WaitCaure");


					GameObject reloadPart = GameObject.Find ("t21_009_reload_part");
					Animation anim = reloadPart.GetComponent<Animation> ();

					anim.Play ("t21_reload_part_back");
					anim.Play ("t21_reload_part_fwd");

					GameObject go = GameObject.Find ("t21_gui_bullets");
					t21_bullets tc = go.GetComponent<t21_bullets> ();
					tc.dec_bulets_t21 ();

				}
			} 
		}


		opalio_cekaj = false;

	}




    void OnMouseUp ()
    {
        // The bullet sprite that a shot hides is shown again on release while rounds remain.
        if (t21_bullets.Bullets_T21 > 0)
        {
            GameObject.Find("BulletSprite").GetComponent<SpriteRenderer>().enabled = true;
        }

        pressed = false;
        var trigger_go2 = GameObject.Find("t21_009_trigger");
        var anim2 = trigger_go2.GetComponent<Animation>();
        anim2.Play("t21_trigger_pull_off");


        opalio_single_ne_pucaj_vise = false;

    }




	IEnumerator WaitAnim ()
	{

		// Recoil plays from its start at 2.4 speed, then 0.1 s later the forward clip takes over.
		bta ["t21_recoil_back"].normalizedTime = 0;
		bta ["t21_recoil_back"].speed = 2.4f;
		bta.Play ("t21_recoil_back");

		yield return new WaitForSeconds (0.1f);
		bta.Play ("t21_recoil_fwd");




	}


	IEnumerator Shells ()
	{
		yield return new WaitForSeconds (0.75f);

		var t213_go = GameObject.Find ("t21_009_trigger");
		var sr3 = t213_go.GetComponent<AudioSource> ();
		sr3.PlayOneShot (Shells_falls);

	}

	IEnumerator WaitCaure ()
	{
		// After 0.01 s the dummy shell sprite shown by Pucaj is swapped for a shell particle, and
		// 0.06 s later rel_fwd plays.
		yield return new WaitForSeconds (0.01f);

		DummyShell.GetComponent<SpriteRenderer> ().enabled = false;


		ShellsAnim ();
		yield return new WaitForSeconds (0.06f);
		var trigger_go = GameObject.Find ("t21_009_trigger");
		var sr2 = trigger_go.GetComponent<AudioSource> ();
		sr2.PlayOneShot (rel_fwd);



	}




}
