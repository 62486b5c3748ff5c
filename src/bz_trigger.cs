/*
 * Runs a one-shot grenade launcher trigger in a Unity scene. Holding Fire1 over the trigger
 * collider plays the pull animation, and a launch starts only when the static flags
 * granade_loaded, animacijaOn and readyToFire are true and bz_clicked is false. A launch plays
 * recoil, launch, particle, sound and explosion steps on timed coroutines. OnMouseUp clears
 * bz_clicked so the next shot can start. Search respawns a grenade about 3.1 seconds later if none
 * exists, and paired coroutines show or hide the build objects while the build toggle is locked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class bz_trigger : MonoBehaviour {

	/// <summary>
	/// Minimum seconds between accepted Fire1 checks. With 0.15, a press accepted at t = 2.00
	/// blocks further checks until after 2.15.
	/// </summary>
	public float fireRate = 0.15f;
	public AudioClip GunShot, Locked, Explosion;
	public Transform Bazooka;
	public GameObject bz_011_bulletB;

	/// <summary>
	/// BuilderOn waits 0.7, 0.5 and then animRun1Last minus 1.2 seconds, so the three waits sum to
	/// animRun1Last. With the default 1.1, the last wait is -0.1.
	/// </summary>
	public float animRun1Last = 1.1f;
	/// <summary>
	/// Seconds BuilderOff waits after starting the second reverse clip before it deactivates
	/// buildGO1.
	/// </summary>
	public float animRun2Last = 0.68f;

	private float nextFire;
	private bool opalio_cekaj, opalio_single_ne_pucaj_vise; //sprecava da se aktivira vise metoda

	private bool pressed;

	/// <summary>
	/// These flags are static, so all instances and other scripts share them. fired suppresses
	/// gauge1On, and bz_clicked stops Pucaj from starting another launch until OnMouseUp clears it.
	/// </summary>
	public static bool fired, bz_clicked;
	private Animation bta;
	/// <summary>
	/// Counts launches. Explosion_Sound calls SarzerReklama and resets the count once it reaches 4.
	/// </summary>
	private int P;

	public GameObject buildGO1, buildGO2;
	private Animation build1Anim, build2Anim;
	private GameObject gauge1, gauge2;
	private Animator gauge1anim, gauge2anim;
	private AudioSource aud;
	public AudioClip buildGO1Snd,buildGO2Snd,buildGORevSnd;
	/// <summary>
	/// Stays true until a builder coroutine finishes. While it is true, BuilderOff skips the
	/// reverse sound, so the hide at first start is silent.
	/// </summary>
	private bool prviUlaz = true;

	private void OnEnable () {
		gauge1 = GameObject.Find("Gauge1");
		gauge1anim = gauge1.GetComponent<Animator>();
		gauge2 = GameObject.Find("Gauge2");
		gauge2anim = gauge2.GetComponent<Animator>();
		build1Anim = buildGO1.GetComponent<Animation>();
		build2Anim = buildGO2.GetComponent<Animation>();
		//upaliti ili ugasiti
		if (main_init.animRun) {
			//if animacija aktivna
			buildOnOff();
		}

		//gauge status check
		if (_rotateSaw.animacijaOn) {
			gauge1anim.Play("gauge1OnCont");
		} else {
			gauge1anim.Play("gauge1Idle");
		}
		if (bz_bullet.granade_loaded) {
			gauge2anim.Play("gauge2OnCont");
		} else {
			gauge2anim.Play("gauge2Idle");
		}


		//Set bullet count
		if (main_init._unlimitAmmo) { //unlim
			// With unlimited ammo the text is forced to 1/1. Otherwise it is changed only after a
			// shot. On the first enable, Start runs later and overwrites it with 0/1.
			GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "1/1";
		} else {
			if (fired) GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "0/1";
		}

		// Search respawns a grenade when none exists, so re-enabling after a launch restores one.
		StartCoroutine(Search());
		StartCoroutine(CheckPitch());
	}

	private IEnumerator CheckPitch()
	{
		// Pitch follows Time.timeScale with a floor of 0.5. A timeScale of 0.2 gives 0.5, and 0.8
		// gives 0.8.
		yield return new WaitForSeconds (0.05f);
		aud = GameObject.Find("trigger").GetComponent<AudioSource>();
		aud.pitch = Time.timeScale;
		if (Time.timeScale < 0.5f) {
			aud.pitch = 0.5f;
		}
	}

	private void Start () {
		// aud is assigned after this call, but the builder coroutines only reach PlayOneShot after
		// a yield, by which time the next line has run.
		StartCoroutine (StartGauges ());

		aud = GameObject.Find("trigger").GetComponent<AudioSource>();

		P = 0;
		fired = false;
		bta = GameObject.Find("MasterParent").GetComponent <Animation> ();

		Vector3 MPDp = GameObject.Find("MasterParent_drag").transform.position;
		//nova zrna
		if (Camera.main.aspect < 1.5) {
			// When the aspect is below 1.5, the spawn offset from MasterParent_drag is (-0.1,
			// -1.67). Otherwise it is (0, -3.5). z is always 0.
			GameObject go = Instantiate(bz_011_bulletB, new Vector3(-0.1f+MPDp.x, -1.67f+MPDp.y, 0), Quaternion.identity);
			go.transform.parent = Bazooka;
			// Scale is reset after parenting, so the grenade gets unit scale relative to Bazooka.
			go.transform.localScale = new Vector3(1, 1, 1);
			go.GetComponent<Animation>().Play("GranSpawn");
		} else {
			GameObject go = Instantiate(bz_011_bulletB, new Vector3(0+MPDp.x, -3.5f+MPDp.y, 0), Quaternion.identity);
			go.transform.parent = Bazooka;
			go.transform.localScale = new Vector3(1, 1, 1);
			go.GetComponent<Animation>().Play("GranSpawn");
		}
		GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "0/1";
	}

	private IEnumerator StartGauges() 
	{
		buildOnOff ();
		yield return new WaitForSeconds (1f);
		gauge1anim.Play("gauge1Intro");
		gauge2anim.Play("gauge2Intro");
	}

	public void buildOnOff() {

		if(main_init.buildPressed) {
			Debug.Log("Ukljucen opet 1");
			StartCoroutine(BuilderOn());
		} else {
			StartCoroutine(BuilderOff());
		}
	}

	private IEnumerator BuilderOn () {
		// animRun stays true for the whole sequence. OnEnable reruns buildOnOff only while it is
		// true.
		main_init.animRun = true;

		buildGO1.SetActive(true);
		buildGO2.SetActive(true);
		GameObject.Find("build_btn").GetComponent<Toggle>().interactable = false;
		// Waits one frame after activating the objects before their clips are played.
		yield return new WaitForEndOfFrame();
		build1Anim.Play("BuldGO1_intro");
		build2Anim.Play("BuldGO2_intro");
		yield return new WaitForSeconds (0.7f);
		aud.PlayOneShot(buildGO1Snd);
		yield return new WaitForSeconds (0.5f);
		aud.PlayOneShot(buildGO1Snd);
		yield return new WaitForSeconds (animRun1Last-1.2f);
		main_init.animRun = false;
		aud.PlayOneShot(buildGO2Snd);

		yield return new WaitForSeconds (0.3f);

		GameObject.Find("build_btn").GetComponent<Toggle>().interactable = true;

		prviUlaz = false;
	}

	private IEnumerator BuilderOff () {
		main_init.animRun = true;
		GameObject.Find("build_btn").GetComponent<Toggle>().interactable = false;
		// The build toggle is locked, and the objects are deactivated only after the reverse clips
		// have had animRun2Last seconds.
		buildGO1.GetComponent<Animation> ().Play ("BuldGO1_intro_rev");
		if (!prviUlaz) {
			yield return new WaitForEndOfFrame();
			aud.PlayOneShot(buildGORevSnd);
		}
		yield return new WaitForEndOfFrame();
		buildGO2.GetComponent<Animation> ().Play ("BuldGO2_intro_rev");
		yield return new WaitForSeconds (animRun2Last);
		buildGO1.SetActive (false);
		yield return new WaitForEndOfFrame();
		buildGO2.SetActive (false);
		main_init.animRun = false;
		GameObject.Find("build_btn").GetComponent<Toggle>().interactable = true;

		prviUlaz = false;
	}

	private void OnMouseOver ()
	{
		GameObject bz_go = GameObject.Find("trigger");
		Animation bz_an = bz_go.GetComponent <Animation> ();

		// pressed stays true until OnMouseUp, so holding the button fires at most once per press.
		if (Input.GetButton("Fire1")&&Time.time > nextFire) {
				nextFire = Time.time + fireRate;
				//--------
				if(pressed==false){
					//--------
					bz_an.Play ("bz_trigger_pull_up");
					Pucaj();
					//--------
					pressed = true;

					// Plays Locked when any of the three conditions fails. bz_clicked is not
					// checked here, so a blocked repeat press plays neither sound.
					if (!bz_bullet.granade_loaded || !_rotateSaw.animacijaOn || !startAnim.readyToFire) {
						aud.PlayOneShot(Locked);

						Debug.Log("Locked snd 1");
				
					}
				}
		}

	}

	private void Pucaj() {

		if (opalio_cekaj)
			return;

		opalio_cekaj = true;
		// All four conditions must hold. Otherwise the press only animates the trigger.
		if ( bz_bullet.granade_loaded && !bz_clicked && _rotateSaw.animacijaOn && startAnim.readyToFire) {
			StartCoroutine(WaitAnim());
		} 
		opalio_cekaj = false;
	}

	public void gauge1On() {
		if (!fired) {
			gauge1anim.Play("gauge1On");
		}
	}

	public void gauge1Off() {
		gauge1anim.Play("gauge1Off");
	}

	public void gauge2On() {
		gauge2anim.Play("gauge2On");
	}

	public void gauge2Off() {
		gauge2anim.Play("gauge2Off");
	}

	private IEnumerator WaitAnim() { 
		//OVDE ANIMACIJA POVLACENJA BAZUKE PRI PUCANJU
		bz_clicked = true;
		// Rewinding to time 0 at speed 1 makes every shot replay the full recoil.
		bta["bazooka_recoil"].normalizedTime = 0.0f;
		bta["bazooka_recoil"].speed = 1f;
		bta.CrossFade("bazooka_recoil");
		Debug.Log("RECOIL");

		//pucaj
		yield return new WaitForSeconds (0.16f);
		// After 0.16 seconds the grenade is marked unloaded, so Pucaj refuses to fire until
		// granade_loaded is set true again. The grenade is found by the name Instantiate gives
		// clones.
		bz_bullet.granade_loaded = false;
		GameObject granata = GameObject.Find("bz_011_bulletB(Clone)");
		Animation granataAnim = granata.GetComponent <Animation> ();
		granataAnim.Play("bz_bullet_launch");
		Eff ();
		P++;
		fired = true;
		gauge2Off();
		aud.PlayOneShot(GunShot);
		// Search disables the sibling Camera at 1 second. Explosion_Sound re-enables it at 2.08
		// seconds and disables it again at 4.58 seconds, or 5.68 on a fourth launch.
		StartCoroutine(Search());
		StartCoroutine(Explosion_Sound());
	}

	private void Eff(){
		transform.parent.Find ("eff_pucaj").GetComponent<ParticleSystem> ().Play ();
		// An exception from the effects call is swallowed so the launch sequence continues.
		try { 
			_initScript_globalVar.a_PucajnEfekti ();
		} catch (System.Exception) {}
	}

	private void OnMouseUp () {
			pressed = false;
			GameObject bz_go = GameObject.Find("trigger");
			Animation bz_an = bz_go.GetComponent <Animation> ();
			bz_an.Play ("bz_trigger_pull_off");
			// The counter text only updates when this press had started a launch.
			if(bz_clicked == true) {
				bz_clicked = false;
				GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "0/1";
			}
	}

	private IEnumerator Search() {
		yield return new WaitForSeconds (1f);

		GameObject bz_go2 = GameObject.Find("trigger");
		bz_go2.transform.parent.Find("Camera").GetComponent<Camera>().enabled = false;

		yield return new WaitForSeconds (2.1f);
		// At 3.1 seconds a grenade is respawned only if no clone exists, using the same positions
		// as Start.
		GameObject granata = GameObject.Find("bz_011_bulletB(Clone)");
		//nova zrna
		if (granata == null) {
			Vector3 MPDp = GameObject.Find("MasterParent_drag").transform.position;
			//nova zrna
			if (Camera.main.aspect < 1.5) {
				GameObject go = Instantiate(bz_011_bulletB, new Vector3(-0.1f+MPDp.x, -1.67f+MPDp.y, 0), Quaternion.identity);
				go.transform.parent = Bazooka;
				go.transform.localScale = new Vector3(1, 1, 1);
				go.GetComponent<Animation>().Play("GranSpawn");
			} else {
				GameObject go = Instantiate(bz_011_bulletB, new Vector3(0+MPDp.x, -3.5f+MPDp.y, 0), Quaternion.identity);
				go.transform.parent = Bazooka;
				go.transform.localScale = new Vector3(1, 1, 1);
				go.GetComponent<Animation>().Play("GranSpawn");
			}
		}
	}

	private IEnumerator Explosion_Sound() { //Runs in paralel
		GameObject bz_go2 = GameObject.Find("trigger"); 
		bz_go2.transform.parent.Find("Camera").GetChild(0).gameObject.SetActive(true);
		AudioSource sr2 = bz_go2.GetComponent <AudioSource>();

		sr2.pitch = Time.timeScale;
		if (Time.timeScale < 0.5f) {
			sr2.pitch = 0.5f;
		}
		yield return new WaitForSeconds (0.08f);
		// At 0.08 seconds the grenade clone's first child is activated, and tocakSteamOff is sent
		// to dugme.
		GameObject.Find("bz_011_bulletB(Clone)").transform.GetChild(0).gameObject.SetActive(true);
		GameObject.Find("dugme").SendMessage("tocakSteamOff");
		yield return new WaitForSeconds (2f);
		sr2.PlayOneShot(Explosion);
		//OVDE ANIMACIJA EKSPLOZIJE GRANATE
		bz_go2.transform.parent.Find("Camera").GetComponent<Camera>().enabled = true;
		bz_go2.transform.parent.Find("Camera").GetChild(0).gameObject.SetActive(true);
		bz_go2.transform.parent.Find("Camera").GetChild(0).GetComponent<ParticleSystem>().Play();
		_rotateSaw.animRun = false;
		// Every fourth launch waits 1.1 seconds, calls SarzerReklama and resets the counter.
		if (P >= 4) {
			yield return new WaitForSeconds(1.1f);
			main_init.SarzerReklama();
			P = 0;
		}
		yield return new WaitForSeconds (2.5f);
		bz_go2.transform.parent.Find("Camera").GetComponent<Camera>().enabled = false;
	}
}
