/*
 * Handles a cap that the player drags with the mouse onto a slot tagged "cap". Dragging moves it
 * in world space, and trigger enter and exit record whether it overlaps the slot. On release,
 * OnMouseUp mounts it through UbaciMetak only if it overlaps and orozFlint is half-cocked or
 * cocked. Otherwise it plays a reject sound, returns to the idle animation and may show a help
 * marker placed from the other loading scripts' static flags. The static capOn, prstDole and
 * animRun flags are shared with those scripts.
 */
using UnityEngine;
using System.Collections;

public class DragCap : MonoBehaviour {

	/// <summary>
	/// Used only in Start to derive the scaled positions; initialPosition43 is this divided by 1.8.
	/// </summary>
	public Vector2 initialPosition;				
	Vector2 initialPosition43;	
	bool MousePress;
	
	Vector3 objPosition;
	public Vector2 targetPosition;
    Vector3 scaledPos;
	Vector2 scaledPos43;
	Vector2 scaledPosMir;
	Vector2 scaledPosMir43;
	bool entered;
	public float toScalePos;	 
	/// <summary>
	/// Set by UbaciMetak once the cap is mounted; triggerFlint clears it when firing or popping the
	/// cap, and OnEnable and StaviKapislu branch on it.
	/// </summary>
	public static bool capOn;
	public float distance = 20f;
	Transform player;
	public GameObject GO_To_Transform;
	public Vector2 helpPosDecocked;
	public Vector2 helpNapunjen;
	public Vector2 helpPosNapunjen;
	public Vector2 helpIspraviPusku;
	public Vector2 helpSveZavrseno;
	public  Vector2 helpTrigPos;
	bool stopHelp;
	int P;
	Transform capParent;
	public static bool grIn;
	/// <summary>
	/// True while the cap is held or dragged; triggerFlint.OnMouseOver ignores clicks while it is
	/// set.
	/// </summary>
	public static bool prstDole;
	public AudioClip grenadeIn;
	AudioSource grA;
	/// <summary>
	/// Blocks a second UbaciMetak while the mount animation runs; AnimatorOff clears it 1.4 s
	/// later.
	/// </summary>
	public static bool animRun;
	public AudioClip PatronOff;	
	Vector2 scaledPos2D;

    void Start()
    {
        capOn = false;
        stopHelp = false;
        P = 0;
        MousePress = false;
        // For example, initialPosition (9, 4.5) gives (5, 2.5).
        initialPosition43 = initialPosition / 1.8f;
        animRun = false;
	    prstDole = false;
	    grIn = false;
	    grA = GetComponent<AudioSource>(); 

        scaledPos2D = initialPosition * toScalePos;
        // With the default distance of 20, z is -1.5.
        scaledPos = new Vector3(scaledPos2D.x, scaledPos2D.y, distance - 21.5f);
        scaledPos43 = initialPosition43*toScalePos;
	}


    void OnEnable(){
        animRun = false;
        MousePress = false;
        
        
        // Only a cap that is not mounted is reset to idle, so a mounted cap keeps its pose when
        // re-enabled.
        if (!capOn)
        {
            GetComponent<Animator>().Play("capIdle");
        }
        StartCoroutine(CheckPitch());
	}


    IEnumerator CheckPitch()
    {
        // After 0.05 s the pitch follows timeScale, with a floor of 0.5; a timeScale of 0.2 gives
        // pitch 0.5.
        yield return new WaitForSeconds(.05f);
        grA = GetComponent<AudioSource>();
        grA.pitch = Time.timeScale;
        if(Time.timeScale<0.5f){
        grA.pitch = 0.5f;
        }
    }


    							
	void OnMousePress() {
        GetComponent<Animator>().enabled = false;
		prstDole = true;
	}


    void OnMouseDrag() {

        // The Animator is switched off so it does not overwrite the position set from the mouse.
        if (GetComponent<Animator>().enabled){
		GetComponent<Animator>().enabled = false;
		}  
		   						
		MousePress = true;
		// The z value is the depth from the camera for ScreenToWorldPoint: 18.5 at the default
		// distance.
		Vector3 mousePosition = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, distance-1.5f);
		Vector3 worldPosition = Camera.main.ScreenToWorldPoint (mousePosition);
		transform.position = worldPosition;
        prstDole = true;
    }


    /// <summary>
    /// entered is read by OnMouseUp to decide whether the drop counts.
    /// </summary>
    void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "cap" ) {
			entered = true;
            Debug.Log("entered je "+entered);
		}
	}
	
	void OnTriggerExit(Collider other) {
	if (other.gameObject.tag == "cap") entered = false;
            Debug.Log("entered je "+entered);
    }

    /// <summary>
    /// MousePress chooses the case: after a drag, the short animation plays with the sound 0.1 s
    /// later; without one, as from StaviKapislu, the full animation plays with the sound after 0.5
    /// s.
    /// </summary>
    void UbaciMetak(){
        if (!animRun)
        {
        animRun = true;
		GetComponent<Animator>().enabled = true;

        if (MousePress)
        {
            GetComponent<Animator>().Play("capInShort");
            StartCoroutine(ZvukOdmah());
        }
        else
        {
            GetComponent<Animator>().Play("capIn");
            StartCoroutine(ZvukKasni());
        }

        capParent = GameObject.Find("Telo") .transform;
        // Parenting to "Telo" makes the cap follow that object, and the local scale is reset to 1.
        transform.parent = capParent; 
        transform.localScale = new Vector3(1,1,1);
        MousePress = false;
        capOn = true;
        // With the collider off, the mounted cap gets no more mouse or trigger events.
        GetComponent<BoxCollider>().enabled = false;
        entered = false;
        animRun = true;
        StartCoroutine(AnimatorOff());
        }
        else
        {
            NeIdeAnim();
        }
    }



    IEnumerator ZvukOdmah()
    {
        yield return new WaitForSeconds(.1f);
        zvukPatrona();
    }


    IEnumerator ZvukKasni() {
		yield return new WaitForSeconds (.5f);
        zvukPatrona();
	}


    void zvukPatrona(){
        // A fixed pitch replaces the one set by CheckPitch.
        grA.pitch = 1.35f;
        grA.PlayOneShot(grenadeIn);
        Debug.Log("PATRONA USLA");
    }


    /// <summary>
    /// Waits 0.5 s, then spawns a HelpMe marker under GO_To_Transform at scale 2.1. The checks run
    /// in order and a later match overwrites an earlier position. For example, with musketRot false
    /// and halfCocked false, helpPosDecocked replaces helpTrigPos.
    /// </summary>
    IEnumerator NeedHelp() {
		
       
        if (!stopHelp && showTips.tipsOn){
			yield return new WaitForSeconds(.5f);
			player = GO_To_Transform.transform;	
			GameObject go = Instantiate ((GameObject) Resources.Load("HelpMe"), player.localPosition, Quaternion.identity);
			go.transform.parent = player;
			go.transform.localScale = new Vector3(2.1f, 2.1f, 2.1f);
			
			
			if(!rifleRotate.musketRot){
				if(DragBarut.powdered && DragBall.zrnoIn && capOn && sipkaFlint.rodRammed){
				    go.transform.localPosition = helpTrigPos;
				}
				if(!orozFlint.halfCocked){
                    go.transform.localPosition = helpPosDecocked;
                    Debug.Log("        HELP    1    POZVAN       !!!!!");
                }
                else if(!entered){
                	go.transform.localPosition =  helpPosDecocked;
                    Debug.Log("        ENTER FALSE HELP   ");
            	}	
			}
			if(rifleRotate.musketRot && !DragBarut.powdered){
				go.transform.localPosition =helpNapunjen;
				Debug.Log("        helpNapunjen       !!!!!");
			}
			if(rifleRotate.musketRot && DragBarut.powdered && !DragBall.zrnoIn){
				go.transform.localPosition = helpPosNapunjen;
				Debug.Log("        HELP    2    POZVAN       !!!!!");
			}
			if(rifleRotate.musketRot && DragBarut.powdered && DragBall.zrnoIn && !sipkaFlint.rodRammed ){
				go.transform.localPosition = helpIspraviPusku;
				Debug.Log("        HELP    3    POZVAN       !!!!!");
			}
			if(rifleRotate.musketRot && DragBarut.powdered && DragBall.zrnoIn && sipkaFlint.rodRammed){
				go.transform.localPosition = helpSveZavrseno;
				Debug.Log("        helpIspraviPusku       !!!!!");
			}
		}
		yield break;
	}


    /// <summary>
    /// Places the cap without a drag. If none is mounted, it forces entered and goes through
    /// OnMouseUp; with MousePress false, UbaciMetak then takes the full-length animation. If one is
    /// mounted, only the reject sound plays.
    /// </summary>
    void StaviKapislu()
    {
        if (!capOn)
        {
            entered = true;
            OnMouseUp();
        }
        else
        {
            grA.PlayOneShot(PatronOff);
            MousePress = false;
        }
    }



void OnMouseUp(){
	prstDole = false;
	if(entered){
		if(orozFlint.halfCocked || orozFlint.cocked){
		    UbaciMetak();
	    }else{
		    NeIdeAnim();
		    // A new help coroutine starts only when no marker exists, so markers do not stack; if
		    // one exists, any pending NeedHelp is stopped.
		    if (GameObject.Find("HelpMe(Clone)") == null) {
                StartCoroutine("NeedHelp");
            } else {
                StopCoroutine("NeedHelp");
            }
            Debug.Log("NIJE ROTIRANA FALSE");
        }
    }else{
        NeIdeAnim();
        if (GameObject.Find("HelpMe(Clone)") == null) {
            StartCoroutine("NeedHelp");
        } else {
            StopCoroutine("NeedHelp");
        }
        Debug.Log("ENTERED FALSE");
    }	
}

/// <summary>
/// The reject path: it plays a sound and, 0.05 s later, re-enables the Animator on capIdle.
/// </summary>
void NeIdeAnim(){
    MousePress = false;
    grA.PlayOneShot(PatronOff);
    StartCoroutine(idleAnim());
}

IEnumerator idleAnim(){
    yield return new WaitForSeconds(.05f);
	GetComponent<Animator>().enabled = true;
	GetComponent<Animator>().Play("capIdle");
    Debug.Log("OVDE RADI ANIM  2");
    yield return new WaitForSeconds(.35f);
}


/// <summary>
/// The two waits add up to 1.4 s.
/// </summary>
IEnumerator AnimatorOff() {
	yield return new WaitForSeconds (1.1f);
	yield return new WaitForSeconds (.3f);
	GetComponent<Animator>().enabled = false;
	animRun = false;
}

	IEnumerator GrenadeSnd() {
		yield return new WaitForSeconds (.45f);
	}


}
