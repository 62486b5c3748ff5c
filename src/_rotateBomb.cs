/*
 * Spins the object about its local Z axis and ramps both the spin rate and its AudioSource pitch
 * while bombPin.ubrzaj and bombPin.aktivirana are set. LateUpdate turns changes in those flags
 * into single SpeedUp or SpeedDown calls through the static called flag. Each coroutine moves
 * mnozilac toward a target, and the rotation reads mnozilac every frame. CheckPitch restores the
 * pitch on each enable from values the ramps saved.
 */
using UnityEngine;
using System.Collections;

public class _rotateBomb : MonoBehaviour {

	private Transform OriginTransform;
	public float RotationSpeed = 1f;
	public static bool animRun = false;
	private float mnozilac;
	private float pitchState;
	public float angle;
	private AudioSource audsrc;
	public static bool called;
	private float timeScale = 1f;
	void Awake(){
		pitchState = Time.timeScale;
	}

	void OnEnable(){
		StartCoroutine (CheckPitch ());
	}

	IEnumerator CheckPitch(){
		yield return new WaitForEndOfFrame ();
		if (called) {
			// pitchState and timeScale are written by the ramps. If the time scale has not changed
			// since then, the saved pitch is reused; otherwise the pitch is rebuilt from mnozilac.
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

	void Start () {
		pitchState = Time.timeScale;
		OriginTransform = GetComponent<Transform>();
		mnozilac = 1f;
		audsrc = GetComponent<AudioSource> ();
		audsrc.pitch = 1f * Time.timeScale;
		animRun = false;
	}

	void SpeedUp(float value){
		StartCoroutine (_SpeedUp(value));
	}


	IEnumerator _SpeedUp(float value){
		// mnozilac climbs at most 2 per second, so going from 1 to 2.8 takes about 0.9 s. The loop
		// quits once called turns false, so it stops when _SpeedDown starts.
		while (mnozilac < value && called) {
			mnozilac = Mathf.MoveTowards (mnozilac, value, 2f * Time.deltaTime);
			audsrc.pitch = Mathf.MoveTowards (mnozilac * Time.timeScale, value, 2f * Time.deltaTime);
			pitchState = audsrc.pitch;
			timeScale = Time.timeScale;
			animRun = true;
			yield return null;
			yield return new WaitForEndOfFrame ();
			animRun = false;
		}
	}

	void SpeedDown(float value){
		StartCoroutine (_SpeedDown (value));
	}

	IEnumerator _SpeedDown(float value){
		// This ramp falls at 1 per second, so going from 2.8 to 1 takes about 1.8 s. It stops if
		// called turns true again.
		while (mnozilac > value && !called) {
			mnozilac = Mathf.MoveTowards (mnozilac, value, 1f * Time.deltaTime);
			audsrc.pitch = Mathf.MoveTowards (mnozilac * Time.timeScale, value, 1f * Time.deltaTime);
			pitchState = audsrc.pitch;
			timeScale = Time.timeScale;
			animRun = true;
			yield return null;
		}
	}

	public void LateUpdate(){
		if (bombPin.ubrzaj) {
			if (bombPin.aktivirana) {
				// called keeps SpeedUp from restarting every frame while both flags stay set.
				if (!called) {
					called = true;
					SpeedUp (2.8f);
				}
			}
		} else if (called) {
			called = false;
			SpeedDown (1f);
			Debug.Log ("   SLOW DOWN");
		}
		OriginTransform.Rotate(Vector3.forward, Time.deltaTime * RotationSpeed * mnozilac);
	}
}
