/*
 * HK trigger. While Fire1 is held over the trigger, it pulls once per press. With he_OnceReloaded
 * set, it plays the muzzle effect, the shot hook, sound and recoil, adds to P and lowers
 * hekler_bullets; otherwise it clicks. Release re-arms the trigger.
 */
using UnityEngine;
using System.Collections;

public class he_trigger : MonoBehaviour {

	public static int P = 0;

	public AudioClip GunShot;
	public AudioClip Locked;
	public float fireRate = 2.1f;

	private float nextFire;
	private bool pressed;

	void Start () {
		P = 0;
	}

	// one shot a press, the next press no sooner than fireRate seconds later
	void OnMouseOver () {
		GameObject trigger_go = GameObject.Find ("he_008_trigger");
		AudioSource hs = trigger_go.GetComponent<AudioSource> ();

		if (Input.GetButton ("Fire1") && Time.time > nextFire && !pressed) {
			// Example: with fireRate 2.1, a shot at time 10 means no press counts before time
			// 12.1.
			nextFire = Time.time + fireRate;
			pressed = true;
			trigger_go.GetComponent<Animation> ().Play ("he_trigger_pull_up");

			if (he_reload_script.he_OnceReloaded) {
				transform.parent.Find ("eff_pucaj").GetComponent<ParticleSystem> ().Play ();
				_initScript_globalVar.a_PucajnEfekti ();
				hs.PlayOneShot (GunShot);
				StartCoroutine (WaitAnim ());
				P++;
				hekler_bullets he_bb = GameObject.Find ("hekler_gui_bullets").GetComponent<hekler_bullets> ();
				he_bb.dec_bulets_he ();
			} else
				hs.PlayOneShot (Locked);
		}
	}

	void OnMouseUp () {
		pressed = false;
		GameObject.Find ("he_008_trigger").GetComponent<Animation> ().Play ("he_trigger_pull_off");
	}

	// recoil back, the empty case out, then forward
	IEnumerator WaitAnim () {
		// MasterParent moves back and then forward while the case is thrown out of Caure.
		Animation bta = GameObject.Find ("MasterParent").GetComponent<Animation> ();
		bta.Play ("he_recoil_back");
		yield return new WaitForSeconds (0.05f);
		GameObject.Find ("Caure").GetComponent<ParticleSystem> ().Emit (1);
		bta.Play ("he_recoil_fwd");
	}
}
