/*
 * Removes its own game object two seconds after it starts.
 */
using UnityEngine;
using System.Collections;

public class help : MonoBehaviour {
	
	
	void Start () {
		StartCoroutine ("startHelp");
	
	}
	
	IEnumerator startHelp () {
	
		yield return new WaitForSeconds (2.0f);
		Destroy (this.gameObject);
		
	}
	
}
