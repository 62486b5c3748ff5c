/*
 * Plays the sndOff clip once through this object's AudioSource on demand.
 */
using UnityEngine;



public class playThisSound: MonoBehaviour {

	public AudioClip sndOff;

	public void SoundPlay () {

		   GetComponent<AudioSource>().PlayOneShot(sndOff);
	}

}
