/*
 * Drives a two-position reload handle for a machine gun. A mostly horizontal mouse swipe over the
 * collider, or a call to ReloadBack or ReloadFwd, pulls the handle back or pushes it forward,
 * playing the matching animation and clip on the "rel_button" object. ruckaDesno holds the handle
 * position, so a stroke toward the side the handle is already on only plays the "off" clip.
 * Pulling back arms reloaded when bullets remain; pushing forward with bullets and a clip starts
 * the spin-up and sets OnceReloaded, and the next pull back spins down through cancelEff.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(BoxCollider))]

public class gizmo_MG : MonoBehaviour {  //relolad & shuffle ALTERNATIVE VERSION - hand anim unambigious in mid pos btw forw & back as they are 2 buttons
    Vector2 firstPressPos;
    Vector2 secondPressPos;
    Vector2 currentSwipe;
    Quaternion originalLocalRotation;
    bool NaKlik = false; //!!!!!!!!!!!!!!!!!!  KLIK   DESKTOP   !!!!!!!!!!!!!!
    //swipe
    Animation relAnim;
   
    public bool gatling; //false

    public float XlockMin, XlockMax;

    private Vector3 screenPoint;
    private Vector3 offset;
 
    float lockedYPosition;

    //effects
    GameObject MetakEff;
    Animator repetA;
    GameObject  objectB;

    public static bool isOn = false;
	void OnEnable () {  //meci
		MetakEff = GameObject.Find("Meci");
		}
    //Meci shoot
    
    
    public GameObject metakCev;

    public static bool reloaded = false;
    public static bool OnceReloaded = false;
    public AudioClip Gun_Reload_Back;
    public AudioClip Gun_Reload_Fwd;
    public AudioClip Bull_Fall;
    
    
    public AudioClip off;
    public bool Transp=false;
    private AudioSource aud;



    public static bool prstDole = false;
    private bool rotiran = false;
    private bool L1=false;
    private bool L2 = false;
    private bool L3 = false;

    //za resize 
    private float  Skala;
    private GameObject Parent;
    bool ruckaDesno = true;
    void Start () {
        // Parent is five levels up, so Start throws if the handle sits less deep in the hierarchy.
        Parent = transform.parent.parent.parent.parent.parent.gameObject;
        Skala = Parent.transform.localScale.x;

		L1 = true;
		L2 = false;
		L3 = false;

        ruckaDesno = true;
        prstDole = false;
        rotiran = false;
        NaKlik = false;

        metakCev.GetComponent<SpriteRenderer>().enabled = false;
		// "rel_button" must exist when Start runs; its Animator, AudioSource and Animation all
		// come from this one object.
		GameObject Rep = GameObject.Find ("rel_button");
		repetA = Rep.GetComponent<Animator> ();
        aud = Rep.GetComponent<AudioSource>();
        aud.pitch = 1.1f;
		reloaded = false;
        OnceReloaded = false;

        relAnim = Rep.GetComponent<Animation>();
    }

    void BulletsAnim()
    {
        MetakEff.GetComponent<ParticleSystem>().Emit(1);
    }	

    void OnMouseDown()
    {
        // While NaKlik is true, set by ReloadBack and cleared by ReloadFwd, neither the press
        // position is recorded nor the swipe is read on release.
        if (!NaKlik)   //!!!!!!!!!!!!!!!!!!  KLIK   DESKTOP   !!!!!!!!!!!!!!
        {
			firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }
        prstDole  = true;

		shakeRotate.rotate = 0.25f;
		shakeRotate.rotateFloat = 0.05f;
    }
    void OnMouseUp()
    {
        prstDole = false;
        if (!NaKlik)
        {
            secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
            // Normalizing makes the 0.8 limit an angle test: a swipe counts only within about 53
            // degrees of horizontal. Dragging from (100,100) to (40,120) gives (-60,20), about
            // (-0.95,0.32) after normalizing, so the handle goes back. A press without movement
            // normalizes to zero and triggers neither branch.
            currentSwipe.Normalize();
            if (currentSwipe.x < 0 && currentSwipe.y > -0.8f && currentSwipe.y < 0.8f)
            {
                ReloadBackReflect();
            }
            if (currentSwipe.x > 0 && currentSwipe.y > -0.8f && currentSwipe.y < 0.8f)
            {
                ReloadFwdReflect();
            }
        }
    }
    public void ReloadBack()    //maliii!!  
    {
        NaKlik = true;
        ReloadBackReflect();
    }
    public void ReloadBackReflect()
    {
         
        if (ruckaDesno)
        {
            ruckaDesno = false;
            // The round sprite shows only if a forward stroke had chambered and ammo is left.
            if (OnceReloaded && bulletsNo_MG.Bullets>0)
            {
                metakCev.GetComponent<SpriteRenderer>().enabled = true;
            }
            relAnim.Play("rel_part_back");
            aud.PlayOneShot(Gun_Reload_Back);
            Debug.Log("Ova anim radi RR");
		
			shakeRotate.rotate =0.88f;
			shakeRotate.rotateFloat =0.016f;

			// Spin-down is started only when the previous forward stroke had started spin-up.
			if(OnceReloaded)
            	{
                ugasiEff();
			}
			OnceReloaded = false;

            if (bulletsNo_MG.Bullets > 0)
            {
                reloaded = true;
            }
           

        }
        else
        {
            Debug.Log("Rucka je Levo");
            aud.PlayOneShot(off);
        }
        
        

    }
    
    void ReloadFwd()  //maliii
    {
        NaKlik = false;
        ReloadFwdReflect();
    }
    public void ReloadFwdReflect()
    {
        if (!ruckaDesno)
        {
            ruckaDesno = true;
             
            relAnim.Play("rel_part_fwd");
            aud.PlayOneShot(Gun_Reload_Fwd);
            Debug.Log("   POZVAN ZVUK         0   !!!!");
            reloaded = false;
			shakeRotate.rotateFloat = 0.055f;
			shakeRotate.rotate = 0.0f;

            // startEff must be started before OnceReloaded is set: the coroutine runs
            // synchronously up to its first yield and checks the flag there. Swapping these two
            // lines would make it do nothing.
            if (bulletsNo_MG.Bullets > 0 && clip_script_MG.clip == true)
            {
                StartCoroutine(startEff());
                OnceReloaded = true;
            }
        }
        else
        {
            Debug.Log("Rucka je desno");
            aud.PlayOneShot(off);
        }

    }

    //effects
    IEnumerator startEff()
    {
        // This check runs only once, before the first wait.
        if (!OnceReloaded)
        {
			yield return new WaitForSeconds(0.3f);

         
            
            // Bullets are checked again after 0.3 s; the gauge turns on 1.2 s after the forward
            // stroke.
            if (bulletsNo_MG.Bullets > 0)
            {
                _rotateRev.mnozilac = 0.97f;
                _rotateRev.animReady = true;
                yield return new WaitForSeconds(0.9f);

                GameObject.Find("Gauge").GetComponent<Animator>().Play("gaugeOn");
                Debug.Log("SPEED UP PROSAO");
            }

        }
    }

    public void ugasiEff(){

            StartCoroutine(cancelEff());

    }

    IEnumerator cancelEff()
    {
        // The rotation change depends on remaining bullets, but the gauge is switched off 0.7 s
        // after the call in every case.
        yield return new WaitForSeconds(0.3f);
        if (bulletsNo_MG.Bullets > 0)
        {
            _rotateRev.mnozilac = 3.1f;
            _rotateRev.animReady = false;
            Debug.Log("SPEED DOWN PROSAO");
        }
        yield return new WaitForSeconds(0.4f);

        GameObject.Find("Gauge").GetComponent<Animator>().Play("gaugeOff");

    }
    //meci plus s
    IEnumerator WaitCaure()
    {
        // Emits one particle and hides the chambered round for about 0.05 s. When the magazine is
        // empty, it clears both flags, so the round stays hidden.
        yield return new WaitForSeconds(0.01f);
        BulletsAnim();

        metakCev.GetComponent<SpriteRenderer>().enabled = false;
        

        if (bulletsNo_MG.Bullets == 0)
        {
            reloaded = false;
            OnceReloaded = false;
        }
        yield return new WaitForSeconds(0.05f);

        if (bulletsNo_MG.Bullets > 0)
        {
             
            metakCev.GetComponent<SpriteRenderer>().enabled = true;
            
        }

    }
    IEnumerator Bullets_Fall()
    {
        yield return new WaitForSeconds(0.8f);
        
        // The volume change persists on the shared AudioSource, so later reload clips also play at
        // half volume.
        aud.volume = 0.5f;
        aud.PlayOneShot(Bull_Fall);
       

    }
}
