/*
 * Drags an object with the mouse and, when it is released over a collider tagged "cev", either
 * plays one of four insertion animations or sends it back to its spawn animation. Two static flags
 * are shared with other scripts: zrnoIn and animRun. The code also reads flags from DragBarut,
 * sipkaFlint, DragCap and rifleRotate. OnMouseDrag sets MousePress, the trigger callbacks keep
 * entered current, and OnMouseUp combines both with the shared flags to pick UbaciMetak or
 * NeIdeAnim. NeedHelp spawns a HelpMe prefab under GO_To_Transform, placed according to the
 * current combination of flags.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class DragBall : MonoBehaviour {

	public Vector2 initialPosition;
	Vector2 initialPosition43;
	bool MousePress;
	public float distance = 20f;
	Vector3 objPosition;
	public Vector2 targetPosition;
	Vector3 scaledPos;
	Vector2 scaledPos43;
	Vector2 scaledPosMir; // scaled mirror positions
	Vector2 scaledPosMir43;
	bool entered;
	public   float toScalePos; // ovo mnozi pocetnu poziciju da se vrati u odnosu na pocetak
	/// <summary>
	/// Set true only by UbaciMetak and cleared only in Start. While it is true, DodajMetak and
	/// OnMouseUp refuse a second insertion.
	/// </summary>
	public static bool zrnoIn;

	Transform player;
	public GameObject GO_To_Transform;

	public Vector2 helpPosBarut;
	public Vector2 helpPositionCev;
	public Vector2 helpNapunjen;
	public Vector2 helpIspraviPusku;
	public Vector2 helpSveZavrseno;
	public Vector2 helpPosCap;
	public Vector2 helpSipkaVodoravno;
	public Vector2 helpTrigPos;
	public Vector2 helpSipkaPoz;
	bool stopHelp;
	int P;
	public static bool prstDole;

	public AudioClip grenadeIn;
	AudioSource grA;
	public static bool animRun;

    public AudioClip PatronOff;
    Vector2 scaledPos2D;

	// Use this for initialization
	void Start () {
		zrnoIn = false;
		stopHelp = false;
		P = 0;
		MousePress = false;
		// Worked example: with initialPosition (18, 9) and toScalePos 2, initialPosition43 is (10,
		// 5) and scaledPos43 is (20, 10). scaledPos gets z = distance - 21.5, which is -1.5 with
		// the default distance of 20.
		initialPosition43 = initialPosition / 1.8f;
		animRun = false;
		prstDole = false;
		grA = GetComponent<AudioSource> ();
		scaledPos2D = initialPosition * toScalePos;
		scaledPos = new Vector3 (scaledPos2D.x, scaledPos2D.y, distance - 21.5f);
		scaledPos43 = initialPosition43 * toScalePos;
	}

	/// <summary>
	/// Runs on every activation, so a re-enabled object starts with no drag recorded and replays
	/// its spawn animation.
	/// </summary>
	void OnEnable(){
		animRun = false;
		MousePress = false;
		GetComponent<Animator>().Play("zrnoSpawn");
		StartCoroutine (CheckPitch ());
	}

	/// <summary>
	/// Fetches the AudioSource again because OnEnable runs before Start, when grA may still be
	/// unassigned. Pitch follows Time.timeScale with a floor of 0.5: a timeScale of 0.8 gives 0.8,
	/// and 0.3 gives 0.5.
	/// </summary>
	IEnumerator CheckPitch(){
		yield return new WaitForSeconds (0.05f);
		grA = GetComponent<AudioSource> ();
		grA.pitch = Time.timeScale;
		if (Time.timeScale < 0.5f)
			grA.pitch = 0.5f;
	}

	void PrstGore() {
		prstDole = false;
	}

	void OnMousePress() {
		GetComponent<Animator> ().enabled = false;
		prstDole = true;
	}

	/// <summary>
	/// Turns the Animator off so it cannot overwrite transform.position. The object is then placed
	/// where the cursor projects at depth distance - 1.5 from the main camera, which is 18.5 by
	/// default. MousePress records that a real drag happened, and UbaciMetak later uses it to pick
	/// the short clips.
	/// </summary>
	void OnMouseDrag() {
		if (GetComponent<Animator>().enabled)
			GetComponent<Animator>().enabled = false;
		MousePress = true;
			Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, distance - 1.5f); // distance - neki zakon, update se radi na kraju gornje putanje, drugi broj je usaod/nadole
			Vector3 objPos = Camera.main.ScreenToWorldPoint(mousePos);
			transform.position = objPos;
		prstDole = true;
	}

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag=="cev") {
			entered = true;
			Debug.Log ("entered je " + entered);
		}
	}
	/// <summary>
	/// Clears entered only for "cev" colliders, but logs on every exit.
	/// </summary>
	void OnTriggerExit(Collider other) {
		if (other.gameObject.tag == "cev") entered = false;
		Debug.Log ("entered je " + entered);
	}

	/// <summary>
	/// Refuses while any of the three animRun flags is set and falls back to NeIdeAnim. After a
	/// drag it plays a short clip with a sound 0.1 s later. Otherwise, as on the DodajMetak path,
	/// it plays the full clip with a 0.5 s delay. rifleRotate.musketRot picks which of the two
	/// variants plays.
	/// </summary>
	void UbaciMetak(){
		if (!animRun && !DragBarut.animRun && !sipkaFlint.animRun) {
            GetComponent<Animator>().enabled = true;
            if (MousePress) {
				if (rifleRotate.musketRot)
					GetComponent<Animator> ().Play ("zrnoInShort");
				else
					GetComponent<Animator> ().Play ("zrnoInShort2");
				StartCoroutine (ZvukOdmah ());
			} else {
				if (rifleRotate.musketRot)
					GetComponent<Animator> ().Play ("zrnoIn");
				else
					GetComponent<Animator> ().Play ("zrnoIn2");
				StartCoroutine (ZvukKasni ());
			}
			MousePress = false;
			zrnoIn = true;
			GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "1/1";
			entered = false;
			animRun = true;
			// AnimatorOff also disables the BoxCollider after 1 s, so the inserted object can no
			// longer be dragged or triggered.
			StartCoroutine(AnimatorOff());

		} else {
			NeIdeAnim ();
		}
	}

	IEnumerator ZvukOdmah(){
		yield return new WaitForSeconds (0.1f);
        zvukPatrona();
    }
	IEnumerator ZvukKasni(){
		yield return new WaitForSeconds (0.5f);
        zvukPatrona();
    }

    void zvukPatrona()
    {
        grA.PlayOneShot(grenadeIn);
        Debug.Log("PATRONA USLA");
    }

    /// <summary>
    /// Lets a caller insert without dragging. It fakes the trigger overlap and runs OnMouseUp, so
    /// DragBarut.powdered is still required. If the object is already in, it plays PatronOff and
    /// restarts the hint instead.
    /// </summary>
    void DodajMetak() {
		prstDole = true;
		if (!zrnoIn) {
			entered = true;
			OnMouseUp ();
		} else {
			grA.PlayOneShot (PatronOff);
			MousePress = false;
			// The string form is needed because StopCoroutine(string) only stops coroutines that
			// were started by name.
			StopCoroutine ("NeedHelp");
			StartCoroutine ("NeedHelp");
		}
	}


	public void PozHelp(){
		StopCoroutine ("NeedHelp");
		StartCoroutine ("NeedHelp");
	}
	 /// <summary>
	 /// After 0.25 s it creates the hint, parents it to GO_To_Transform at scale 2.1, then chooses
	 /// a local position. Example: musketRot true, powdered true and zrnoIn false select
	 /// helpPositionCev.
	 /// </summary>
	 IEnumerator NeedHelp(){
		if (!stopHelp && showTips.tipsOn) {
			yield return new WaitForSeconds (0.25f);
			player = GO_To_Transform.transform;
			GameObject go = (GameObject)Instantiate (Resources.Load ("HelpMe"), player.localPosition, Quaternion.identity); 
			go.transform.parent = player;
			go.transform.localScale = new Vector3 (2.1f, 2.1f, 2.1f);
			if (!rifleRotate.musketRot) {
				if (!zrnoIn) {
					go.transform.localPosition = helpPosBarut;
					Debug.Log ("       helpPosBarut       !!!!!");
				} else if (DragBarut.powdered && zrnoIn && sipkaFlint.rodRammed && !DragCap.capOn)
					go.transform.localPosition = helpPosCap;
				else if (DragBarut.powdered && zrnoIn && !DragCap.capOn && !sipkaFlint.rodRammed) {
					go.transform.localPosition = helpSipkaVodoravno;
				} else if (DragBarut.powdered && zrnoIn && DragCap.capOn && sipkaFlint.rodRammed)
					go.transform.localPosition = helpTrigPos;
				else if (DragBarut.powdered && zrnoIn && DragCap.capOn && !sipkaFlint.rodRammed)
					go.transform.localPosition = helpSipkaPoz;
			} else {
				if (rifleRotate.musketRot && !DragBarut.powdered) {
					go.transform.localPosition = helpNapunjen;
					Debug.Log ("        helpNapunjen       !!!!!");
				}
				else if (rifleRotate.musketRot && DragBarut.powdered && !zrnoIn) {
					go.transform.localPosition = helpPositionCev;
					Debug.Log ("        helpPositionCev       !!!!!");
				}
				else if (rifleRotate.musketRot && DragBarut.powdered && zrnoIn && !sipkaFlint.rodRammed) {
					go.transform.localPosition = helpIspraviPusku;
					Debug.Log ("        helpIspraviPusku       !!!!!");
				}
				else if (rifleRotate.musketRot && DragBarut.powdered && zrnoIn && sipkaFlint.rodRammed) {
					go.transform.localPosition = helpSveZavrseno;
					Debug.Log ("        helpIspraviPusku       !!!!!");
				} 
			}
		}
	}

		 
		
	/// <summary>
	/// When entered is false the object is always rejected. The hint then toggles, except in the
	/// non-rotated state with every step done. The toggle starts NeedHelp only when no HelpMe clone
	/// exists, and otherwise stops a pending one, so hints do not stack.
	/// </summary>
	void OnMouseUp() {
		prstDole = false;
		if (entered) { // ubaci metak
			if (DragBarut.powdered && !zrnoIn) {
				UbaciMetak ();
			} else if (DragBarut.powdered && zrnoIn) {
				NeIdeAnim ();
				if (GameObject.Find ("HelpMe(Clone)") == null)
					StartCoroutine ("NeedHelp");
				
				Debug.Log ("!!! NAPUNJEN !!");
			} else {
				NeIdeAnim ();
				if (!zrnoIn)
					if (GameObject.Find ("HelpMe(Clone)") == null)
						StartCoroutine ("NeedHelp");
				
				Debug.Log ("NIJE UBACEN BARUT !!");
			}
		} else		 {
				NeIdeAnim ();
			if (!rifleRotate.musketRot && DragBarut.powdered && zrnoIn && sipkaFlint.rodRammed && !DragCap.capOn) {
				if (GameObject.Find ("HelpMe(Clone)") == null)
					StartCoroutine ("NeedHelp");
				else
					StopCoroutine ("NeedHelp");
				Debug.Log ("poz kapisle");
			} else if (!rifleRotate.musketRot && DragBarut.powdered && zrnoIn && sipkaFlint.rodRammed && DragCap.capOn) {
			} else {
				if (GameObject.Find ("HelpMe(Clone)") == null)
					StartCoroutine ("NeedHelp");
				else
					StopCoroutine ("NeedHelp");
			}
				Debug.Log ("ENTERED FALSE");
		}
	}


	/// <summary>
	/// Plays the reject sound, and idleAnim returns the object to its spawn pose.
	/// </summary>
	void NeIdeAnim(){

		MousePress = false;
		grA.PlayOneShot (PatronOff);
		StartCoroutine (idleAnim());
	}

	/// <summary>
	/// The sequence takes 0.5 s in total: Animator on, spawn clip, then Animator off with animRun
	/// cleared so the next insertion attempt is allowed.
	/// </summary>
	IEnumerator idleAnim(){
		yield return new WaitForSeconds (0.05f);
		GetComponent<Animator> ().enabled = true;
		yield return new WaitForSeconds (0.05f);
		GetComponent<Animator> ().Play ("zrnoSpawn");
		yield return new WaitForSeconds (0.4f);
		GetComponent<Animator> ().enabled = false;
		animRun = false;
	}


	IEnumerator AnimatorOff(){
		yield return new WaitForSeconds (1f);
		GetComponent<BoxCollider> ().enabled = false;
		GetComponent<Animator> ().enabled = false;
		animRun = false;
	}

	IEnumerator GrenadeSnd(){
		yield return new WaitForSeconds (0.45f);
	}

}
