/*
 * Spins the object about its local Z axis and ties its spin rate and AudioSource pitch to
 * gizmo.OnceReloaded. When the flag turns true, called is set and mnozilac and the pitch climb
 * toward 3.5. When it clears, both fall back toward 1. The ramps save pitch and time scale, and
 * CheckPitch restores them on each enable.
 */
using UnityEngine;
using System.Collections;

public class _rotateZ : MonoBehaviour {

	private Transform OriginTransform;
	public float RotationSpeed = 1f;
	public static float mnozilac = 0;
	private AudioSource audsrc;
	public static bool animRun;
	public bool pulsingSmokeB;
	private ParticleSystem pulseSmoke;
	private float pitchState;
	public float angle;
	private float speed;
	private float size;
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
		if (pulsingSmokeB) {
			pulseSmoke = GameObject.Find ("SmokePuls").GetComponent<ParticleSystem> ();
		}
	}

	void SpeedUp(float value){
		StartCoroutine (_SpeedUp(value));
	}


	IEnumerator _SpeedUp(float value){
		float val = value;
		// mnozilac climbs 1 per second, so going from 1 to 3.5 takes about 2.5 s. The loop exits
		// once called turns false, leaving control to _SpeedDown.
		while (mnozilac < val && called) {
			mnozilac = Mathf.MoveTowards (mnozilac, value, 1f * Time.deltaTime);
			audsrc.pitch = Mathf.MoveTowards (mnozilac * Time.timeScale, value, 1f * Time.deltaTime);
			pitchState = audsrc.pitch;
			timeScale = Time.timeScale;
			yield return null;
			yield return new WaitForEndOfFrame ();
			animRun = false;
		}
	}

	void SpeedDown(float value){
		StartCoroutine (_SpeedDown (value));
	}

	IEnumerator _SpeedDown(float value){
		float val = value;
		// This ramp falls at the same rate, about 2.5 s from 3.5 to 1. It stops if called turns
		// true again.
		while (mnozilac > val && !called) {
			mnozilac = Mathf.MoveTowards (mnozilac, value, 1f * Time.deltaTime);
			audsrc.pitch = Mathf.MoveTowards (mnozilac * Time.timeScale, value, 1f * Time.deltaTime);
			pitchState = audsrc.pitch;
			timeScale = Time.timeScale;
			yield return null;
			yield return new WaitForEndOfFrame ();
			animRun = false;
		}
	}

	/// <summary>
	/// called is static and shared, so with two instances only the first LateUpdate to see the flag
	/// change starts a ramp.
	/// </summary>
	public static bool called;
	public void LateUpdate(){
		if (gizmo.OnceReloaded) {
			if(!called){
				called = true;
				SpeedUp (3.5f);
			}
		} else if (called) {
			called = false;
			SpeedDown (1f);
			Debug.Log ("   SLOW DOWN");
		}
		OriginTransform.Rotate(Vector3.forward, Time.deltaTime * RotationSpeed * mnozilac);
	}
}
