/*
 * Handles the shotgun trigger. Holding Fire1 over it, limited by fireRate, plays a dry click when
 * a blocking condition holds, or fires a shot through Pucaj. Pucaj checks reload, lock, clip and
 * ammo state read from statics of other scripts, then plays the effects and sound, starts the
 * recoil, counts the shot in P and lowers the shell count. Start spawns a shell object at an
 * offset that depends on the aspect ratio, and Update keeps respawning one whenever none is found.
 */
using System.Collections;
using UnityEngine;

public class sp_trigger : MonoBehaviour {
	public Transform Spas;
	public GameObject sp_010_bullet;
	public static bool sp_shooted = false;
	public AudioClip GunShot, Locked;
	private float nextFire;
	public float fireRate = 0.15f;
	public static bool sp_clicked = false;
	private static bool pressed = false;
	private bool opalio_cekaj = false;
	private bool opalio_single_ne_pucaj_vise = false;
	private GameObject hg_go;
	private Animation bta;
	public static int P = 0;

	// ----------

	void OnEnable() {
		sp_clicked  = false;
		sp_shooted  = false;
		hg_go 	    = GameObject.Find("MasterParent");
		bta   	    = hg_go.GetComponent<Animation>();		
	}

	void OnMouseOver() {
		GameObject trigger_go 		= GameObject.Find("sp_010_trigger");
		AudioSource go_zvuk 		= trigger_go.GetComponent<AudioSource>();
		Animation gameObjectAnimation = trigger_go.GetComponent<Animation>();

		// With fireRate 0.15, a check at time 2.0 sets nextFire to 2.15, so the next check passes
		// only after that time.
		if (Input.GetButton ("Fire1") && Time.time > nextFire) {
			nextFire = Time.time + fireRate;

			// pressed is static and only OnMouseUp clears it, so the dry click plays once per
			// press. The checks run in order and the first blocking condition wins.
			if (!pressed) {
				pressed = true;

				if (sp_clicked) {					
					gameObjectAnimation.Play ("sp_trigger_pull_up");
					go_zvuk.PlayOneShot(Locked);                                            

				}

				else if (sp_reload_right_script.reload_part_back_sp) {
					gameObjectAnimation.Play ("sp_trigger_pull_up");
					go_zvuk.PlayOneShot(Locked);                                         
				}

				else if (!sp_reload_right_script.sp_OnceReloaded) {
					gameObjectAnimation.Play ("sp_trigger_pull_up");
					go_zvuk.PlayOneShot(Locked);   									     
				}

				else if (sp_lock.sp_locked) {
					gameObjectAnimation.Play ("sp_trigger_pull_up");
					go_zvuk.PlayOneShot(Locked);   										
				}

				else if (!sp_clip_button.sp_clip) {
					gameObjectAnimation.Play ("sp_trigger_pull_up");
					go_zvuk.PlayOneShot(Locked);   										
				}
				else if (spas_bullets.Bullets_SP == 0) {
					gameObjectAnimation.Play ("sp_trigger_pull_up");
					go_zvuk.PlayOneShot(Locked);   										
				}
			}

			// Pucaj repeats the blocking checks itself, so calling it while sp_locked holds fires
			// nothing.
			if (sp_lock.sp_fire || sp_lock.sp_locked) {
					Pucaj ();
			}
		}
	}  // OnMouseOver


	void Pucaj() {
		// opalio_cekaj is set and cleared within this same call.
		if (opalio_cekaj) {
			return;

		}
		opalio_cekaj = true;

		GameObject trigger_go 		= GameObject.Find("sp_010_trigger");
		AudioSource go_zvuk 		= trigger_go.GetComponent<AudioSource>();
		Animation gameObjectAnimation = trigger_go.GetComponent<Animation>();

		if (!sp_reload_right_script.reload_part_back_sp 						// ako se ne reloaduje...
			&& !sp_clicked 														// ako nismo ovo ponovili...
			&& sp_clip_button.sp_clip 											// ako je klip zakacen
			&& !sp_lock.sp_locked 												// ako je nije zakljucan zadnji deo
			&& sp_reload_right_script.sp_OnceReloaded							// ako je bio reloadovan
			&& spas_bullets.Bullets_SP >= 1										// ako je broj metaka veci od nule 											
		)
		{
			gameObjectAnimation.Play ("sp_trigger_pull_up");
			Transform GO_eff_pucaj = transform.parent.Find("eff_pucaj");
			GO_eff_pucaj.GetComponent<ParticleSystem>().Play();
			try {
				_initScript_globalVar.a_PucajnEfekti();				
			} catch (System.Exception) {}
			// sp_clicked stays true after a shot, so later presses only dry-click until it is
			// cleared elsewhere; OnEnable also resets it.
			sp_clicked = true;
			spas_bullets.full_sp = false;
			go_zvuk.PlayOneShot(GunShot);
			sp_shooted = true;

			// The count is read before the decrement below, so a value of 1 means this shot uses
			// the last shell.
			if (spas_bullets.Bullets_SP == 1) {
				GameObject BulleSpritObj = GameObject.Find("BulletSprite");
				SpriteRenderer BulleSprit = BulleSpritObj.GetComponent<SpriteRenderer>();
				BulleSprit.enabled = false;
			}

			StartCoroutine(WaitAnim());

			P++;


			GameObject gameObject_sp_bullets = GameObject.Find ("spas_gui_bullets");
			spas_bullets obj_sp_bullets = gameObject_sp_bullets.GetComponent<spas_bullets>(); 
			obj_sp_bullets.dec_bulets_spas();
		} 

		opalio_cekaj = false;
	}

	//-------------------------------------------
	IEnumerator WaitAnim () {
		// Plays the recoil clip forward at speed 12 for 0.04 s, then from its end at speed -2.9 so
		// it returns to the rest pose.
		bta["sp_recoil_back"].normalizedTime = 0;
		bta["sp_recoil_back"].speed  = 12;
		bta.Play("sp_recoil_back");

		yield return new WaitForSeconds(0.04f);

		bta["sp_recoil_back"].normalizedTime = 1.0f;
		bta["sp_recoil_back"].speed = -2.9f;
		bta.Play("sp_recoil_back");

	}


	// ***
	void OnMouseUp() {
		pressed = false;                                                                                //Tarka nazad kada se prsti makne sa nje
		GameObject trigger_go = GameObject.Find ("sp_010_trigger");
		Animation gameObjectAnimation = trigger_go.GetComponent<Animation>();
		gameObjectAnimation.Play ("sp_trigger_pull_off");

		// Releasing after a completed reload, with the back part unlocked, clears sp_reloaded.
		if (sp_reload_right_script.sp_OnceReloaded && !sp_lock.sp_locked) {
			gameObjectAnimation.Play ("sp_trigger_pull_off");
			sp_reload_right_script.sp_reloaded = false;
		}
	}




	//--------------------------------------
	void Start()
	{
		P = 0;

		Vector3 MPDp = GameObject.Find ("MasterParent_drag").transform.position;

		// An aspect below 1.5, such as 4:3 (1.33), uses the offset (-2.96, -1); wider screens such
		// as 16:9 (1.78) use (-5.26, -1.78). Both offsets are relative to MasterParent_drag, and
		// the shell is parented to "Spas" at unit local scale.
		if (Camera.main.aspect < 1.5) {
			GameObject uzorakPucanja = Instantiate (sp_010_bullet, 
				new Vector3(-2.96f + MPDp.x, -1f +  MPDp.y, 0), Quaternion.identity)
				as GameObject;  
			uzorakPucanja.transform.parent = GameObject.Find ("Spas").transform;
			uzorakPucanja.transform.localScale = new Vector3(1,1,1);
		} else {
			GameObject uzorakPucanja = Instantiate (sp_010_bullet, new Vector3 (-5.26f + MPDp.x, -1.78f +  MPDp.y, 0),
				Quaternion.identity) as GameObject;                                                   		
			uzorakPucanja.transform.parent = GameObject.Find ("Spas").transform;
			uzorakPucanja.transform.localScale = new Vector3(1,1,1);
		}
	}

	void Update() {
		// Starts a new Search every frame, and each waits 0.9 s, so at 60 fps about 54 are pending
		// at once.
		StartCoroutine(Search());
	}

	//-----------------------------------------------------
	IEnumerator Search() {
		yield return new WaitForSeconds(0.9f);

		// When no sp_010_bullet(Clone) exists, spawns a shell at the same aspect-dependent spot
		// that Start uses.
		GameObject bullet_go = GameObject.Find("sp_010_bullet(Clone)");
		if (bullet_go == null) { //jesmo li nasli metak?
			Vector3 MPDp = GameObject.Find ("MasterParent_drag").transform.position;

			if (Camera.main.aspect < 1.5) {
				GameObject go = Instantiate (sp_010_bullet, 
					new Vector3(-2.96f + MPDp.x, -1f +  MPDp.y, 0), Quaternion.identity)
					as GameObject;  
				go.transform.parent = GameObject.Find ("Spas").transform;
				go.transform.localScale = new Vector3(1,1,1);
			} else {
				GameObject go = Instantiate (sp_010_bullet, new Vector3 (-5.26f + MPDp.x, -1.78f +  MPDp.y, 0),
					Quaternion.identity) as GameObject;                                                   		
				go.transform.parent = GameObject.Find ("Spas").transform;
				go.transform.localScale = new Vector3(1,1,1);
			}                                                  			
		}
	}

}
