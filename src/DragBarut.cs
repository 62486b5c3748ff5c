/*
 * Uses the same drag-and-release scheme as DragBall, for the object whose insertion sets the
 * static powdered flag. DragBall requires that flag before its own insertion. A release over "cev"
 * inserts only while rifleRotate.musketRot is true. UbaciMetak also needs powdered, animRun and
 * sipkaFlint.animRun all false. Clips play through the legacy Animation component, while the
 * Animator is only switched on and off. Hints come from NeedHelp, after a delay, and
 * SetTrigerHelp, at once, both spawning HelpMe under GO_To_Transform.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class DragBarut : MonoBehaviour {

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
	public float toScalePos; // ovo mnozi pocetnu poziciju da se vrati u odnosu na pocetak
	/// <summary>
	/// Within this file it is set by UbaciMetak and cleared only in Start.
	/// </summary>
	public static bool powdered;

	Transform player;
	public GameObject GO_To_Transform;

	public Vector2 helpPositionRot;
	public Vector2 helpPositionCev;
	public Vector2 helpPosNapunjen;
	public Vector2 helpIspraviPusku;
	public Vector2 helpSveZavrseno;
    public Vector2 helpPosCap;
	public Vector2 helpSipkaVodoravno;
	public Vector2 helpTrigPos;
    public Vector2 setTrigPos;
    public Vector2 helpSipkaPoz;
    bool stopHelp;
	int P;
	public static bool grIn;
	public static bool prstDole;

	public AudioClip grenadeIn;
	AudioSource grA;
	public static bool animRun;

    public AudioClip PatronOff;
    Vector2 scaledPos2D;

    // Use this for initialization
    void Start () {
		powdered = false;
		stopHelp = false;
		P = 0;
		MousePress = false;
		// Example: initialPosition (9, 3.6) divided by 1.8 gives (5, 2).
		initialPosition43 = initialPosition / 1.8f;
		animRun = false;
		prstDole = false;
		grIn = false;
		grA = GetComponent<AudioSource> ();
        scaledPos2D = initialPosition * toScalePos;
        scaledPos = new Vector3 (scaledPos2D.x, scaledPos2D.y, distance - 21.5f);
		scaledPos43 = initialPosition43 * toScalePos;
	}

	/// <summary>
	/// Restarts the idle clip through Animation, not the Animator, on each activation.
	/// </summary>
	void OnEnable(){
		animRun = false;
		MousePress = false;
		GetComponent<Animation>().Play("barutIdle");
		StartCoroutine (CheckPitch ());
	}

	/// <summary>
	/// Re-reads the AudioSource for the same reason as in DragBall. The pitch floor of 0.5 keeps
	/// the sounds audible in slow motion.
	/// </summary>
	IEnumerator CheckPitch(){
		yield return new WaitForSeconds (0.05f);
		grA = GetComponent<AudioSource> ();
		grA.pitch = Time.timeScale;
		if (Time.timeScale < 0.5f)
			grA.pitch = 0.5f;
	}


	void OnMousePress() {
		GetComponent<Animator> ().enabled = false;
		prstDole = true;
	}

	/// <summary>
	/// The Animator is disabled before moving the object so it cannot override the dragged
	/// position.
	/// </summary>
	void OnMouseDrag() {
		if (GetComponent<Animator> ().enabled) {
			GetComponent<Animator> ().enabled = false;
			Debug.Log ("ISKLJUCI ANIMATOR  1 !!! ");
		}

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
	void OnTriggerExit(Collider other) {
		if (other.gameObject.tag == "cev") entered = false;
		Debug.Log ("entered je " + entered);
	}

	/// <summary>
	/// Checking !powdered here rejects a second insertion even when DodajBarut or OnMouseUp reaches
	/// this method. DragBall.animRun is not checked. powdered is set immediately, before the clip
	/// ends, so other scripts see the new state right away.
	/// </summary>
	void UbaciMetak(){
		if (!animRun && !sipkaFlint.animRun && !powdered) {
			if (!GetComponent<Animator> ().enabled) {
				GetComponent<Animator> ().enabled = true;
			}
			if (MousePress) {
				GetComponent<Animation> ().Play ("barutInShort");
				StartCoroutine (ZvukOdmah ());
				Debug.Log ("pokrenuta anim  je barutInShort");

			} else {
				GetComponent<Animation> ().Play ("barutIn");
				StartCoroutine (ZvukKasni ());
				Debug.Log ("pokrenuta anim  je barutIn");

			}
			powdered = true;
			entered = false;
			animRun = true;
			StartCoroutine(AnimatorOff());

		} else {
			NeIdeAnim ();
			Debug.Log ("  ANIM RUN !!!");
		}
	}
	
	/// <summary>
	/// MousePress is cleared only after the 0.1 s sound delay, not in UbaciMetak itself.
	/// </summary>
	IEnumerator ZvukOdmah(){
		yield return new WaitForSeconds (0.1f);
        zvukPatrona();
        MousePress = false;
        Debug.Log ("pokrenut zvuk  je ZvukOdmah");

	}
	/// <summary>
	/// The full-length clip delays its sound for 1 s, twice as long as the matching DragBall delay.
	/// </summary>
	IEnumerator ZvukKasni(){
		yield return new WaitForSeconds (1f);
        zvukPatrona();
        Debug.Log ("pokrenut zvuk  je ZvukKasni");

    }
    void zvukPatrona()
    {
        grA.PlayOneShot(grenadeIn);
    }

    /// <summary>
    /// Unlike NeedHelp, this places the hint at setTrigPos with no delay. It does nothing if tips
    /// are off or a HelpMe clone already exists.
    /// </summary>
    public void SetTrigerHelp()
    {
        if (showTips.tipsOn)
        {
            player = GO_To_Transform.transform;
            if (GameObject.Find("HelpMe(Clone)") == null)
            {
                GameObject go = (GameObject)Instantiate(Resources.Load("HelpMe"), player.localPosition, Quaternion.identity);
                go.transform.parent = player;
                go.transform.localScale = new Vector3(2.1f, 2.1f, 2.1f);
                go.transform.localPosition = setTrigPos;
            }
        }
    }

    /// <summary>
    /// Restarting by name cancels any pending delayed hint, so only the latest request spawns one.
    /// </summary>
    public void PozHelp(){
		StopCoroutine ("NeedHelp");
		StartCoroutine ("NeedHelp");
	}
	 /// <summary>
	 /// Waits 0.5 s before spawning, and it does not check for an existing clone itself. When the
	 /// barrel is not rotated, being unpowdered selects helpPositionRot. Being powdered and loaded
	 /// with DragBall.zrnoIn then depends on rodRammed and capOn. Example: powdered, zrnoIn,
	 /// rodRammed and no cap select helpPosCap.
	 /// </summary>
	 IEnumerator NeedHelp(){
		if (!stopHelp && showTips.tipsOn) {
			yield return new WaitForSeconds (0.5f);
			player = GO_To_Transform.transform;
			GameObject go = (GameObject)Instantiate (Resources.Load ("HelpMe"), player.localPosition, Quaternion.identity); 
			go.transform.parent = player;
			go.transform.localScale = new Vector3 (2.1f, 2.1f, 2.1f);
			if (!rifleRotate.musketRot) {
				if (!powdered && !DragBall.zrnoIn){
					go.transform.localPosition = helpPositionRot;
					Debug.Log ("        HELP    1    POZVAN       !!!!!");
				} else if (powdered && DragBall.zrnoIn && sipkaFlint.rodRammed && !DragCap.capOn)
					go.transform.localPosition = helpPosCap;
				else if (powdered && DragBall.zrnoIn && !DragCap.capOn && !sipkaFlint.rodRammed)
					go.transform.localPosition = helpSipkaVodoravno;
				else if (powdered && !DragBall.zrnoIn && !DragCap.capOn && !sipkaFlint.rodRammed) {
					go.transform.localPosition = helpPositionRot;
				} else if (powdered && DragBall.zrnoIn && DragCap.capOn && sipkaFlint.rodRammed)
					go.transform.localPosition = helpTrigPos;
				else if (powdered && DragBall.zrnoIn && DragCap.capOn && !sipkaFlint.rodRammed)
					go.transform.localPosition = helpSipkaPoz;
			} else {
				if (rifleRotate.musketRot && powdered && !DragBall.zrnoIn) {
					go.transform.localPosition = helpPosNapunjen;
					Debug.Log ("        HELP    2    POZVAN       !!!!!");
				}
				else if (rifleRotate.musketRot && powdered && DragBall.zrnoIn && !sipkaFlint.rodRammed) {
					go.transform.localPosition = helpIspraviPusku;
					Debug.Log ("        HELP    3    POZVAN       !!!!!");
				}
				else if (rifleRotate.musketRot && powdered && DragBall.zrnoIn && sipkaFlint.rodRammed) {
					go.transform.localPosition = helpSveZavrseno;
					Debug.Log ("        helpIspraviPusku       !!!!!");
				}	else if (rifleRotate.musketRot && !powdered) {
							go.transform.localPosition = helpPositionCev;
					Debug.Log ("        helpIspraviPusku       !!!!!");
				} else {
					go.transform.localPosition = helpPositionCev;
					Debug.Log ("        HELP    4    POZVAN       !!!!!");
				}  
			}
		}
	}


	/// <summary>
	/// Routes through OnMouseUp with a faked overlap, so the musketRot requirement still applies.
	/// Once powdered, it only plays PatronOff and restarts the hint.
	/// </summary>
	public void DodajBarut() {
		if (!powdered) {
			entered = true;
			OnMouseUp ();
		} else {
			MousePress = false;
			grA.PlayOneShot (PatronOff);
			StopCoroutine ("NeedHelp");
			StartCoroutine ("NeedHelp");
		}
	}

	/// <summary>
	/// With an overlap, a rotated barrel enables the Animator and tries UbaciMetak. In the
	/// non-rotated state with powder, cap and zrnoIn done but rodRammed false, the release is not
	/// rejected and only a hint is started. Any other overlap is rejected and toggles the hint.
	/// </summary>
	void OnMouseUp() {
		prstDole = false;
		if (entered) { // ubaci metak u cev
			if (rifleRotate.musketRot) {
				GetComponent<Animator> ().enabled = true;
				UbaciMetak ();
			} else if (!rifleRotate.musketRot && powdered && DragCap.capOn && DragBall.zrnoIn && !sipkaFlint.rodRammed) {
				StartCoroutine ("NeedHelp");
				Debug.Log ("        pokazi na sipku       !!!!!");
			}else {
					NeIdeAnim ();
					if (!rifleRotate.musketRot || !powdered)
						if (GameObject.Find ("HelpMe(Clone)") == null)
							StartCoroutine ("NeedHelp");
						else
							StopCoroutine ("NeedHelp");
				Debug.Log ("NIJE ROTIRANA FALSE");
				}
		} else		 {
				// Without an overlap the object is always rejected. When all four flags are done,
				// NeedHelp starts regardless of existing clones. Other states use the usual
				// start-or-stop toggle.
				NeIdeAnim ();
			if (!rifleRotate.musketRot && powdered && DragBall.zrnoIn && sipkaFlint.rodRammed && !DragCap.capOn) {
				if (GameObject.Find ("HelpMe(Clone)") == null)
					StartCoroutine ("NeedHelp");
				else
					StopCoroutine ("NeedHelp");
				
				Debug.Log ("poz kapisle");
			} else if (powdered && DragBall.zrnoIn && DragCap.capOn && sipkaFlint.rodRammed) {
				StartCoroutine ("NeedHelp");
			} else {
				if (!rifleRotate.musketRot && powdered && DragBall.zrnoIn && sipkaFlint.rodRammed && DragCap.capOn) {
				} else {
					if (GameObject.Find ("HelpMe(Clone)") == null)
						StartCoroutine ("NeedHelp");
					else
						StopCoroutine ("NeedHelp");
				}
			}
				
				Debug.Log ("ENTERED FALSE");
		}
	}


	/// <summary>
	/// Unlike DragBall's version, this neither clears animRun nor disables the Animator afterwards.
	/// </summary>
	void NeIdeAnim(){
			MousePress = false;
				grA.PlayOneShot (PatronOff);
			StartCoroutine (idleAnim());
	}

	IEnumerator idleAnim(){
		GetComponent<Animator> ().enabled = true;
		yield return new WaitForSeconds (0.05f);
		GetComponent<Animation> ().Play ("barutIdle");
		yield return new WaitForSeconds (0.35f);
		Debug.Log ("idleAnim");
	}


	/// <summary>
	/// For 5 s after an insertion, animRun blocks this object and also DragBall, which checks
	/// DragBarut.animRun before inserting.
	/// </summary>
	IEnumerator AnimatorOff(){
		yield return new WaitForSeconds (5f);
		animRun = false;
	}

	IEnumerator GrenadeSnd(){
		yield return new WaitForSeconds (0.45f);
	}


}
