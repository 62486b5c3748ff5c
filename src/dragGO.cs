/*
 * Lets the player drag this object under the cursor and, if it is released while overlapping a
 * trigger tagged "cev", plays the fitting animation and sound on the object as_006_silencer_1. A
 * later click plays the removal instead. The static animRun flag makes each action a no-op while a
 * fitting or removal coroutine is running. silencer_on records whether the silencer is fitted: the
 * fitting coroutines set it after their delays, and SkiniSilencer clears it.
 */
using UnityEngine;
using System.Collections;

public class dragGO : MonoBehaviour {

	private bool MousePress;
	private Vector2 nekiVector2;
	public static bool animRun;

	// zvukovi
	public AudioClip  silencer;       
	public AudioClip  Locked;     
	
	private bool entered;				//AKO JE OBJEKAT NA POZICIJU 
	/// <summary>
	/// Forwards to the static on as_silencer, so every instance and that class share one value.
	/// </summary>
	public static bool silencer_on { get { return as_silencer.silencer_on; } set { as_silencer.silencer_on = value; } }
	
	private GameObject silenc_go;	//as_006_silencer_1
	private Animation silenc_an;
	private AudioSource silencsrc;
	
	public float offsetX;
	public float offsetY;
	
	public float distance = 20f;
	public static bool prstDole = false;

	void Start () {
		animRun = false;
		silencer_on = false;
		prstDole = false;
		entered = false;
		
		// The scene needs an object named as_006_silencer_1 with Animation and AudioSource
		// components, or the GetComponent calls below fail on a null reference.
		silenc_go = GameObject.Find ("as_006_silencer_1");
		silenc_an = silenc_go.GetComponent <Animation> ();
		silencsrc = silenc_go.GetComponent <AudioSource> ();

	}
	
	void OnMouseDown (){
		if (silencer_on) {
			if (!animRun) {
				StartCoroutine (SkiniSilencer ());
				
			}
		}
	}
	
	/// <summary>
	/// Rechecks both flags after the 0.3 s wait, because they can change during it. animRun stays
	/// true for the next 1.3 s, so clicks during the removal are ignored.
	/// </summary>
	IEnumerator SkiniSilencer () {
		
		yield return new WaitForSeconds (0.3f);
		
		if (silencer_on) {
			
			if (!animRun) {
				
				silenc_an.Play ("sil_off");
				
				Debug.Log ("\t\t\tsil_off je pokrenut");
				animRun = true;
				silencsrc.PlayOneShot (silencer);
				
				yield return new WaitForSeconds (1.3f);
				silencer_on = false;
				animRun = false; 

			}
		}
	}
	
	void OnMouseDrag () {           
		if (!silencer_on) {
			// Records that a drag happened, which makes UbaciMetak choose the sil animation with
			// its shorter sound delay.
			MousePress = true;
			
			// Places the object at a fixed depth of distance - 1.5 in front of the main camera,
			// which is 18.5 units with the default distance of 20.
			Vector3 mousePos = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, distance - 1.5f);
			Vector3 objPos = Camera.main.ScreenToWorldPoint (mousePos);
			
			transform.position = objPos;
			
			prstDole = true;
		}
	}

	// za trigger sa metkom
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "cev") {
			entered = true;
			Debug.Log ("entered je "+ entered);
		}
	}
	
	void OnTriggerExit(Collider other) {
		if (other.gameObject.tag == "cev") entered = false;
		Debug.Log ("entered je " + entered);
		
	}

	
	/// <summary>
	/// Fits or removes the silencer depending on silencer_on, and does nothing while an animation
	/// runs.
	/// </summary>
	void StaviKapislu () {
		prstDole = true;
		
		if (!animRun) {
			if (!silencer_on) {
				UbaciMetak ();
				
			} else if (silencer_on && !animRun) {
				StartCoroutine (SkiniSilencer ());
				
			}
		}
	}
	
	void UbaciMetak () {
		if (!animRun) {
			if (!silencer_on) {
				
				// After a drag, sil plays, the sound comes at 0.4 s and silencer_on is set at 1.6
				// s. Otherwise sil2 plays, with the sound at 1.31 s and the flag set at 2.51 s.
				if (MousePress) {					
					silenc_an.Play ("sil");
					StartCoroutine (ZvukOdmah ());
					
				} else {
					silenc_an.Play ("sil2");
					StartCoroutine (ZvukKasni ());
					
				}				
				animRun = true;
				MousePress = false;
				entered = false;
				
			} else {
				NeIdeAnim ();
				
			}
		} 
	}
	
	IEnumerator  ZvukOdmah () {
		
		animRun  = true; 
		
		yield return new WaitForSeconds (0.4f);
		zvukPatrona ();
		yield return new WaitForSeconds (1.2f);
		silencer_on = true;
		
		animRun = false;
	}
	
	IEnumerator  ZvukKasni () {
		
		animRun  = true;
		
		yield return new WaitForSeconds (1.31f);
		zvukPatrona ();
		yield return new WaitForSeconds (1.2f);
		silencer_on = true;
		
		animRun = false;
	}

	void PrstGore () {
		prstDole = false;		
	}

	
	void zvukPatrona () {	
		silencsrc.PlayOneShot (silencer);
		Debug.Log ("silencer_on");
		
	}
	
	void OnMouseUp () {         
		if(!silencer_on) {
			// entered is true only while this object overlaps a trigger tagged cev, so a drop
			// anywhere else gets the locked feedback.
			if (entered) {
				if(!silencer_on) {          	                                                                                                                                                                                                                               
					  
					UbaciMetak ();  
					animRun = true;
					Debug.Log("\t   NA POZICIJI JE");
					
				} else{
					
					NeIdeAnim ();
					 
					Debug.Log("\t   NIJE NA POZICIJI");
				}         
			}else {
				NeIdeAnim ();
				 
			}
		}
		// Cleared on every mouse up, whichever branch ran.
		prstDole = false;
	}
	
	/// <summary>
	/// Plays the Locked clip and returns the animation to silIdle, but does nothing while animRun
	/// is set.
	/// </summary>
	void NeIdeAnim() {                                                                                   		//ne  da se skloni
		if (!animRun) {
			silencsrc.PlayOneShot (Locked); 
			MousePress = false;
			silenc_an.Play ("silIdle");
			
		}
		
	}
	
	IEnumerator Loading () {    	//nije bitna
		
		yield return new WaitForSeconds (0.35f);
	}

	void UnistiME () {		
		Destroy (this. gameObject);		
	}
}
