using UnityEngine;
using System.Collections;

// The machine gun's trigger (on `trigger`): fires the belt once the handle (gizmo_MG on rel_button) has readied the gun.
// swipeHoriz_MG: locked, auto (its semi state: one shot a press), fAutob (full auto: a shot every fireRate while held).
public class gatlingtrigger : MonoBehaviour {

	public AudioClip GunShot;
	public AudioClip Locked;
	public float fireRate = 2.1f;
	private float nextFire;

	public static int P;		// shots since the last ad (PanelUp_MG)
	public bool M1911;			// read by swipeHoriz_MG.FullAuto

	static bool pressed = false;
	bool opalio_single_ne_pucaj_vise = false;
	AudioSource aud;

	void Start () {
		P = 0;
		aud = GetComponent<AudioSource>();
	}

	void OnMouseOver () {
		if (Input.GetButton("Fire1") && Time.time > nextFire) {
			nextFire = Time.time + fireRate;

			if (!pressed) {
				pressed = true;
				if (!gizmo_MG.OnceReloaded || swipeHoriz_MG.locked || bulletsNo_MG.Bullets == 0) {
					aud.PlayOneShot(Locked);
				}
			}

			if (swipeHoriz_MG.auto) {
				if (!opalio_single_ne_pucaj_vise) {
					opalio_single_ne_pucaj_vise = true;
					Pucaj();
				}
			} else if (swipeHoriz_MG.fAutob) {
				Pucaj();
			}
		}
	}

	void Pucaj () {
		if (!swipeHoriz_MG.locked && gizmo_MG.OnceReloaded && bulletsNo_MG.Bullets >= 1) {
			transform.parent.Find("eff_pucaj").GetComponent<ParticleSystem>().Play();
			aud.PlayOneShot(GunShot);
			StartCoroutine(Trzaj());
			_initScript_globalVar.a_PucajnEfekti();
			GameObject.Find("txt_bullets_num").GetComponent<bulletsNo_MG>().dec_bulets();
			P++;

			// the round and shell out, the chamber sprite, OnceReloaded cleared on the last round
			gizmo_MG rel = GameObject.Find("rel_button").GetComponent<gizmo_MG>();
			rel.StartCoroutine("WaitCaure");
			rel.StartCoroutine("Bullets_Fall");
		}
	}

	IEnumerator Trzaj () {
		shakeRotate.rotate = -1;
		shakeRotate.rotateFloat = 0.05f;
		yield return new WaitForSeconds(0.08f);
		shakeRotate.rotateFloat = 0.04f;
		shakeRotate.rotate = 0;
	}

	void OnMouseUp () {
		pressed = false;
		opalio_single_ne_pucaj_vise = false;
	}
}
