/*
 * Toggles the shotgun's safety on release: fire mode becomes locked, locked becomes fire, each
 * with its animation and the Lock sound.
 */
using UnityEngine;

public class sp_lock : MonoBehaviour {
	public static bool sp_locked = true;
	public static bool sp_fire;
	public AudioClip Lock;


	// Use this for initialization
	void Start ()
	{

		sp_locked = true;
	}


	void OnMouseUp ()
	{


		var lock_go = GameObject.Find ("sp_010_lock");
		var anim = lock_go.GetComponent<Animation> ();
		var sound = lock_go.GetComponent<AudioSource> ();




		// sp_fire is tested first; if both flags are false, nothing happens.
		if (sp_fire == true) {

			sp_fire = false;
			sp_locked = true;
			anim.Play ("sp_locked");
			Debug.Log ("sp_locked");

			sound.PlayOneShot (Lock);





		} else if (sp_locked == true) {
			sp_locked = false;
			sp_fire = true;
			anim.Play ("sp_unlocked");
			Debug.Log ("sp_unlocked");
			sound.PlayOneShot (Lock);

		}

	}
}
