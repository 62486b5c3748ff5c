/*
 * Each click release folds or unfolds the MP7 stock, alternating two animations and sounds on
 * mp_012_gunstock. Only the closing path starts a short camera shake through shakeRotate. The flag
 * is per instance and starts false, so the first click plays mp_gunstock_closed.
 */
using UnityEngine;
using System.Collections;

public class mp_gunstock : MonoBehaviour {

	private bool gunstock; 

	public AudioClip stockIn;
	public AudioClip stockOut;

	// Use this for initialization
	void Start () {
		gunstock=false;
	}

	void OnMouseUp(){
		GameObject this_mesh = GameObject.Find ("mp_012_gunstock");
		Animation anim = this_mesh.GetComponent<Animation>();
		AudioSource sounds = this_mesh.GetComponent<AudioSource>();
		if(gunstock==true) {
			gunstock=false;
			anim.Play("mp_gunstock_open");
			sounds.PlayOneShot(stockOut);
		}
		else if(gunstock==false){
			gunstock=true;
			anim.Play("mp_gunstock_closed");
			sounds.PlayOneShot(stockIn);
			StartCoroutine(Shake());
		}
	
	}

	/// <summary>
	/// The shake sets rotate to -1 after 0.07 s, then resets it to 0 after another 0.13 s.
	/// </summary>
	IEnumerator Shake(){
		yield return new WaitForSeconds (0.07f);
		shakeRotate.rotateFloat=0.09f;
		shakeRotate.rotate = -1f;
		yield return new WaitForSeconds (0.13f);
		shakeRotate.rotateFloat=0.2f;
		shakeRotate.rotate = 0f;
	}

}
