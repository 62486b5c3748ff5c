/*
 * Lets the player drag a bazooka grenade with the mouse and load it by releasing it inside a
 * collider tagged "cev". On a valid release, UbaciMetak plays an entry animation, starts a
 * sound-and-shake coroutine and starts Loading. After 0.35 s, Loading marks the grenade loaded,
 * disables its collider and sends gauge2On to the "trigger" object. Releasing outside the
 * collider, or while a grenade is already loaded, plays the Locked clip and the GranSpawn
 * animation instead. The static flags animRun, prstDole and granade_loaded are shared with other
 * scripts and are reset in Start.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class bz_bullet : MonoBehaviour {
	private bool MousePress;
	private Vector2 nekiVector2;
	public float distance = 20.0f;
	public static bool animRun = false;
	public static bool prstDole = false;
	public static bool granade_loaded = false;
	private bool entered = false;
	public AudioClip Grenade_In, Locked;

	private AudioSource bzs;

	private GameObject granata;
	private MonoBehaviour scripta;
	public float cekajZvuk;
	public float cekajZvuk2;


	// -------------
	void OnEnable() {
		StartCoroutine (CheckPitch());
	}

	/// <summary>
	/// Runs from both OnEnable and Start. After 0.05 s it looks up the shaker and the grenade
	/// clone's AudioSource, then sets the pitch to Time.timeScale with a floor of 0.5, so a
	/// timeScale of 0.2 gives a pitch of 0.5.
	/// </summary>
	IEnumerator CheckPitch() {
		yield return new WaitForSeconds (0.05f);

		scripta = GameObject.Find("MasterParent").GetComponent<shakeRotate>();
		granata = GameObject.Find("bz_011_bulletB(Clone)");                 
		bzs = granata.GetComponent<AudioSource>();
		bzs.pitch = Time.timeScale;

		if (Time.timeScale < 0.5f)
		{
			bzs.pitch = 0.5f;
		}
	}

	void Start() {
		animRun = false;
		prstDole = false;
		entered = false;
		granade_loaded = false;

		granata = GameObject.Find("bz_011_bulletB(Clone)");

		StartCoroutine(CheckPitch());
	}

	void OnMouseDrag() {
		MousePress = true;
		// Places the grenade under the cursor at depth distance minus 1.5 from the main camera,
		// which is 18.5 with the default distance of 20.
		Vector3 mousePosition = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, distance-1.5f);
		Vector3 objPosition = Camera.main.ScreenToWorldPoint (mousePosition);
		transform.position = objPosition;
		prstDole = true;
	}

	void OnTriggerEnter(Collider other){                
		if(other.gameObject.tag == "cev") {
			entered = true;
		}                       
	}                       

	void OnTriggerExit(Collider other){                	
		if (other.gameObject.tag == "cev") entered = false;               
	}

    //----------
	void DodajMetak() {

		prstDole = true;
		if (!granade_loaded) {
			UbaciMetak();

		} else {	
			GameObject granata = GameObject.Find("bz_011_bulletB(Clone)");                          
			if (granata != null) {                                                                                                                           
				bzs = granata.GetComponent<AudioSource>();                           
				bzs.PlayOneShot(Locked);                                            
			}                                             
		}
	}								                                        
	//------------------
	void UbaciMetak() {	
		// ------------
		GameObject granata = GameObject.Find("bz_011_bulletB(Clone)");
		Animation granataAnim = granata.GetComponent<Animation>();

		bzs = granata.GetComponent<AudioSource>();

		// ------------- 		    
		if (animRun == false) {
			if (!granade_loaded) {			
				// After a drag, MousePress selects GranUlazi with the cekajZvuk delay; a load
				// without a drag uses GranUlazi2 with cekajZvuk2.
				if(MousePress) {
					granataAnim.Play("GranUlazi");			
					StartCoroutine (ZvukOdmah ());            			
				} else {
					granataAnim.Play("GranUlazi2");
					StartCoroutine (ZvukKasni ());					
				}
				animRun = true;
				MousePress = false;				
				GameObject.Find ("txt_bullets_num").GetComponent<Text> ().text = "1/1";
				entered = false;                    
				animRun = true;                    
				bz_trigger.fired = false;
				StartCoroutine(Loading());				
			} else {				
				NeIdeAnim();
			}
		}      
	}				
	//----------------------------
	IEnumerator ZvukOdmah() {
		// After the delay, enables the shaker and plays the insert sound. It then sets the
		// shakeRotate statics for 0.3 s, restores them, and disables the shaker 0.7 s later.
		yield return new WaitForSeconds(cekajZvuk);

		scripta.enabled = true;
		zvukPatrona();
		yield return new WaitForSeconds(0.2f);
		shakeRotate.rotate = 1.4f;
		shakeRotate.rotateFloat = 0.019f;
		yield return new WaitForSeconds(0.3f);
		shakeRotate.rotate = 0;
		shakeRotate.rotateFloat = 0.15f;		
		yield return new WaitForSeconds(0.7f);
		scripta.enabled = false;                        
	}
	//----------------------------
	IEnumerator ZvukKasni() {
		yield return new WaitForSeconds(cekajZvuk2);

		scripta.enabled = true;
		zvukPatrona();
		yield return new WaitForSeconds(0.2f);
		shakeRotate.rotate = 1.4f;
		shakeRotate.rotateFloat = 0.019f;
		yield return new WaitForSeconds(0.3f);
		shakeRotate.rotate = 0;
		shakeRotate.rotateFloat = 0.15f;		        		
		yield return new WaitForSeconds(0.7f);
		scripta.enabled = false;
	}


	void PrstGore() {
		prstDole = false;	
	}

	//----------
	void zvukPatrona() {

		GameObject granata = GameObject.Find("bz_011_bulletB(Clone)");                          
		if (granata != null) {                                                                                                                           
			bzs = granata.GetComponent<AudioSource>();                           
			bzs.Play();                                             
		}
		// Loading also sets this flag, so whichever of the two runs first marks the grenade as
		// loaded.
		granade_loaded = true;
		Debug.Log ("  !!! GRANATA USLA !!! ");
		GameObject.Find ("txt_bullets_num").GetComponent<Text> ().text = "1/1";
	}                                   
	//---------------
	void OnMouseUp() {                                
		// entered is true only while the grenade overlaps a "cev" collider; OnTriggerEnter sets it
		// and OnTriggerExit clears it.
		if(entered) {
			if (!granade_loaded) {
				UbaciMetak();			

			} else {
				NeIdeAnim();
				Debug.Log ("\tPATRONA NIJE USLA OnMouseUp   else");
			}
		} else {
			NeIdeAnim();
		}

		prstDole = false;
	}

	void NeIdeAnim() {
		GameObject granata = GameObject.Find("bz_011_bulletB(Clone)");
		bzs = granata.GetComponent<AudioSource>();                           
		bzs.PlayOneShot(Locked);                                            

		MousePress = false;

		granata.GetComponent<Animation>().Play("GranSpawn");	
	}	


	IEnumerator Loading() {
		yield return new WaitForSeconds(0.35f);

		granade_loaded = true;
		animRun = false;

		GameObject granata = GameObject.Find("bz_011_bulletB(Clone)");
		BoxCollider gr_coll = granata.GetComponent<BoxCollider>();
		// With its collider disabled, the loaded grenade receives no further mouse drags or
		// trigger events.
		gr_coll.enabled = false;

		GameObject.Find("trigger").SendMessage("gauge2On");
	}

	void UnistiME() {
		Destroy (this.gameObject);
	}
}
