/*
 * Spins the object about its local Z axis and drives its AudioSource. While the static animacijaOn
 * is true, it ramps mnozilac, pitch and volume up, and it ramps them back down when the flag
 * clears. PokreniTocak starts the sound and then sets the spin speed, each after a short delay.
 * ZaustaviTocak clears animacijaOn and sends gauge1Off to the object named "trigger". LateUpdate
 * turns each change of animacijaOn into one SpeedUp or SpeedDown, guarded by the private called
 * flag. Each enable restarts the sound and restores the last ramp pitch.
 */
using UnityEngine;
using System.Collections;

public class _rotateSaw : MonoBehaviour {

	private Transform OriginTransform;
	public float RotationSpeed = 1f;
	public static float mnozilac = 0;
	AudioSource audsrc;
	public static bool animacijaOn;
	private float tmpSndPith;
	public bool bazuka;
	private float pitchState;
	AudioSource mechanicSrc;
	public static bool animRun;
	private bool called;
	public float animRunF = 2.5f;
	private float timeScale = 1f;
	void Awake(){
		pitchState = Time.timeScale;
	}

	void OnEnable(){
		// OnEnable runs before Start on the first enable. The delays in turnSound and CheckPitch
		// let Start assign audsrc before either of them touches it.
		StartCoroutine (turnSound ());
		animRun = false;
		StartCoroutine (CheckPitch ());
	}

	IEnumerator CheckPitch(){
		yield return new WaitForEndOfFrame ();
		// If no "Gauge1" object exists, the mechanic sound is skipped. When it exists, the sound
		// plays only if gizmoShotgun.OnceReloaded is set.
		if (GameObject.Find ("Gauge1") != null) {
			mechanicSrc = GameObject.Find ("Gauge1").GetComponent<AudioSource> ();
			if (gizmoShotgun.OnceReloaded) {
				mechanicSrc.Play ();
			}
		}
		if (called) {
			if (timeScale == Time.timeScale) {
				audsrc.pitch = pitchState;	
			} else if (Time.timeScale == 1f) {
				audsrc.pitch = mnozilac;
			} else if (Time.timeScale < 1f) {
				audsrc.pitch = mnozilac * Time.timeScale;
				Debug.Log ("audsrc.pitch je " + audsrc.pitch);
			}
		} else {
			audsrc.pitch = Time.timeScale;
		}
	}

	IEnumerator turnSound(){
		yield return new WaitForSeconds (0.12f);
		if (!audsrc.isPlaying) {
			audsrc.Play ();
		}
	}

	void Start () {
		pitchState = Time.timeScale;
		OriginTransform = GetComponent<Transform>();
		mnozilac = 1f;
		audsrc = GetComponent<AudioSource> ();
		audsrc.pitch = 1f * Time.timeScale;
		animRun = false;
		animacijaOn = false;
		StartCoroutine (turnSound ());
	}

	public void PokreniTocak(){
		StartCoroutine (_PokreniTocak ());
	}

	IEnumerator _PokreniTocak(){
		// WaitForSeconds uses scaled time. At time scale 1, the sound starts at 0.15 s and
		// RotationSpeed becomes 53 at 0.3 s.
		yield return new WaitForSeconds (0.15f);
		tmpSndPith = Time.timeScale;
		audsrc.pitch = mnozilac * tmpSndPith;
		audsrc.Play ();
		yield return new WaitForSeconds (0.15f);
		RotationSpeed = 53f;
	}

	public void ZaustaviTocak(){
		StartCoroutine (_ZaustaviTocak());
	}

	IEnumerator _ZaustaviTocak(){
		yield return new WaitForSeconds (0.3f);
		animacijaOn = false;
		// Needs an object named "trigger". If none exists, Find returns null and the SendMessage
		// call throws.
		GameObject.Find("trigger").SendMessage("gauge1Off");
		yield return new WaitForSeconds (1.1f);
		animacijaOn = false;
		animRun = false;
		animacijaOn = false;
	}

	void SpeedUp(float value){
		StartCoroutine (_SpeedUp(value));
	}

	IEnumerator _SpeedUp(float value){
		while (mnozilac < value && called) {
			// mnozilac rises 0.67 per second, so going from 1 to 2.6 takes about 2.4 s. Volume
			// starts near mnozilac * timeScale * 0.22, which is 0.22 at 1 and 1. AudioSource keeps
			// volume within 0 to 1.
			mnozilac = Mathf.MoveTowards (mnozilac, value, 0.67f * Time.deltaTime);
			audsrc.pitch = Mathf.MoveTowards (mnozilac * Time.timeScale, value, 1f * Time.deltaTime);
			audsrc.volume = Mathf.MoveTowards (mnozilac * Time.timeScale * 0.22f, value, 1f * Time.deltaTime);
			pitchState = audsrc.pitch;
			timeScale = Time.timeScale;
			animRun = true;
			yield return null;
			animRun = false;
		}
	}


	void SpeedDown(float value){
		StartCoroutine (_SpeedDown (value));
	}

	IEnumerator ChangeBool(){
		// The wait is animRunF times the time scale, measured in scaled seconds. At time scale
		// 0.5, that is 2.5 * 0.5 = 1.25 scaled seconds, or 2.5 real seconds, the same as at scale
		// 1.
		yield return new WaitForSeconds (animRunF*tmpSndPith);
		animRun = false;
	}
	IEnumerator _SpeedDown(float value){
		while (mnozilac > value && !called) {
			mnozilac = Mathf.MoveTowards (mnozilac, value, 0.67f * Time.deltaTime);
			audsrc.pitch = Mathf.MoveTowards (mnozilac * Time.timeScale, value, 1f * Time.deltaTime);
			// The volume start point is built from 0.45 here, against 0.22 in _SpeedUp.
			audsrc.volume = Mathf.MoveTowards (mnozilac * Time.timeScale * 0.45f, value, 1f * Time.deltaTime);
			pitchState = audsrc.pitch;
			timeScale = Time.timeScale;
			animRun = true;
			yield return null;
			animRun = false;
		}
	}


	public void LateUpdate(){
		// tmpSndPith is refreshed every frame, so ChangeBool and _PokreniTocak use the current
		// time scale.
		tmpSndPith = Time.timeScale;
		if (animacijaOn) {
			if (!called) {
				StartCoroutine (ChangeBool ());
				called = true;
				animRun = true;
				SpeedUp (2.6f);
				Debug.Log ("  SPEED UP");
			}
		} else {
			if (called) {
				StartCoroutine (ChangeBool ());
				called = false;
				animRun = true;
				SpeedDown (1f);
				Debug.Log ("   SLOW DOWN");
			}
		}
		OriginTransform.Rotate(Vector3.forward, Time.deltaTime * RotationSpeed * mnozilac);
	}
}
