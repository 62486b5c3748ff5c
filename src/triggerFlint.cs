/*
 * Runs the musket's trigger. A click over it, when no drag script has prstDole set, checks
 * setTrigger.isSet and the loading flags held by orozFlint, DragBall, DragBarut, sipkaFlint,
 * DragCap and rifleRotate. It then either fires through WaitAnim or dry-fires, which decocks and
 * may pop the cap. Firing clears those flags, plays recoil, effects and sound, respawns the cap
 * and ball through lskjuciKapislu, and counts shots in P to call main_init.SarzerReklama. It also
 * plays the builder show and hide animations and the gauge intro at start. OnMouseOver and
 * WaitAnim use the gauge Animators that Start looks up.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class triggerFlint : MonoBehaviour {

    public bool setTriggerBool;
    /// <summary>
    /// Set after a shot or a dry-fire cap pop; OnEnable then shows "0/1" when ammo is limited.
    /// </summary>
    public static bool fired;
    /// <summary>
    /// Latched by a click and cleared in OnMouseUp, so holding Fire1 acts only once per press.
    /// </summary>
    bool pressed;
	public GameObject Kapisla;
	public GameObject MetakZrno;
	public AudioClip GunShot;
	public AudioClip Steam;
    public AudioClip buildGO1Snd;
    public AudioClip buildGO2Snd;
    public AudioClip buildGORevSnd;
    public AudioClip buildGORevSnd2;
    public AudioClip Capfire;
	public AudioClip Locked;
	public AudioClip LockedRelease;
	/// <summary>
	/// With a fireRate of 0.15, a click at 10.0 s blocks further clicks until 10.15 s.
	/// </summary>
	float nextFire;
	bool opalio_cekaj;
	public  static bool isActive;
	GameObject masterParent;
	Animation masterParentAnim;
	Animator OKA;
	public float cekajZvuk1Intro=0.7f;
	public float cekajZvuk2Intro=0.5f;
	public float cekajZvuk3Intro=.4f;
	public float cekajZvuk1Outro=.1f;
	public float cekajZvuk2Outro=.5f;
	/// <summary>
	/// True until the first builder coroutine finishes. While it is true, BuilderOff skips the
	/// second reverse sound, and the first one unless buildPressed is set.
	/// </summary>
	bool prviUlaz = true;


	public bool setTriggerBool2;

	
	GameObject SmokeEndEff;
	public float fireRate = .15f;
	public static bool granade_Okidac = false;
	/// <summary>
	/// Shot counter checked at the end of WaitAnim.
	/// </summary>
	public static int P;
	public static bool animRun; 
	Transform capParent;
	public GameObject GO_To_Transform;
	Animation build1Anim;
	Animation build2Anim;
	AudioSource teloSrc;
    AudioSource okidacSrc;
	GameObject gauge1;
	GameObject gauge2;
	Animator gauge1anim;
	Animator gauge2anim;
    public GameObject buildGO1;
    public GameObject buildGO2;
    float RanRange;

    void OnEnable() {
		OKA = GetComponent<Animator>();
		okidacSrc = GetComponent<AudioSource>();
        masterParent = GameObject.Find("MasterParent");
		masterParentAnim = masterParent.GetComponent<Animation>();
	    SmokeEndEff = GameObject.Find("Smoke");

        // Unlimited ammo shows "1/1"; limited ammo shows "0/1" only once fired, otherwise the text
        // is left as it is.
        if (main_init._unlimitAmmo) {
            GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "1/1";
            }
        else if (fired)
      	    {
            GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "0/1";
            }


        // If a builder animation was running, buildOnOff restarts it according to
        // main_init.buildPressed.
        if (main_init.animRun){buildOnOff();}


        build1Anim = buildGO1.GetComponent<Animation>();
        build2Anim = buildGO2.GetComponent<Animation>();
        StartCoroutine(CheckPitch());
    }

    IEnumerator CheckPitch()
    {
        // Waits one frame, then sets both sources' pitch to timeScale with a floor of 0.5.
        yield return new WaitForEndOfFrame();
        okidacSrc = GetComponent<AudioSource>();
        okidacSrc.pitch = Time.timeScale;
        teloSrc = GameObject.Find("Telo").GetComponent<AudioSource>();
        teloSrc.pitch = Time.timeScale;
        if (Time.timeScale < 0.5f)
        {
            okidacSrc.pitch = 0.5f;
            teloSrc.pitch = 0.5f;
        }
    }

    void OnMouseOver()
    {
        // No trigger action while any drag script reports a finger held down.
        if (!DragCap.prstDole && !sipkaFlint.prstDole && !DragBarut.prstDole && !DragBall.prstDole && !setTrigger.prstDole)
        {
                if (Input.GetButton("Fire1") && Time.time > nextFire)
                {
                    nextFire = Time.time + fireRate;
                    if (!pressed)
                    {
                        pressed = true;
                        if (setTrigger.isSet)
                        {
                            // The unlimited-ammo shot needs only cocked and not rotated, while
                            // Pucaj requires every loading flag.
                            if (main_init._unlimitAmmo && orozFlint.cocked && !rifleRotate.musketRot)
                            {
                                StartCoroutine("WaitAnim");
                                animRun = true;
                                StartCoroutine(changeBool());
                                Debug.Log("UNLIMITED PUCAJ");

                            }
                            else if (!rifleRotate.musketRot)
                            {
                                Pucaj();
                                Debug.Log("OBICAN PUCAJ 1");
                                Debug.Log("setTrigger isset je " + setTrigger.isSet);
                            }

                            // This is the dry-fire path. WaitAnim sets animRun before its first
                            // yield, and the unlimited branch sets it as well, so the path is
                            // skipped in the same click after a real shot.
                            if (fired || !DragObject.grIn || ((!orozFlint.cocked) && (!rifleRotate.musketRot)))
                            {
                                if (!animRun)
                                {
                                    
                                    if (setTrigger.isSet)
                                    {
                                        OKA.Play("Okidac_back");
                                    }
                                    if (setTriggerBool)
                                    {
                                        setTrigger.isSet = false;

                                    }
                                    Debug.Log("setTrigger isset je " + setTrigger.isSet);
                                    
                                    okidacSrc.PlayOneShot(Locked);
                                    
                                    if (orozFlint.cocked)
                                    {
                                        GameObject.Find("Oroz").GetComponent<Animator>().Play("orozDecock");
                                        gauge2anim.Play("gauge2Off");
                                        // A mounted cap is popped off with the Capfire sound and a
                                        // particle burst, and respawned by lskjuciKapislu.
                                        if (DragCap.capOn)
                                        {
                                            StartCoroutine(lskjuciKapislu());
                                            okidacSrc.PlayOneShot(Capfire);
                                            DragCap.capOn = false;
                                            transform.parent.Find("eff_pucaj2").GetComponent<ParticleSystem>().Play();
                                        }
                                        // changeBool clears cocked only at the end of the frame,
                                        // so later checks in this frame still see it set.
                                        StartCoroutine(changeBool());
                                        
                                    }
                                    
                                }
                            }
                        }
						else{
						// When the trigger is not set, the click only asks the "Barut" object for
						// the trigger help.
						Debug.Log("setTrigger isset je " + setTrigger.isSet);
						GameObject.Find("Barut").SendMessage("SetTrigerHelp");
						}
                    }
                }
            }
    }

    void Start () {
        
        // When setTriggerBool is false, the trigger starts set and is never cleared by this
        // script.
        if (!setTriggerBool)
        {
            setTrigger.isSet = true;
        }
      main_init.ShowTipsOnStart = true;
        showTips.tipsOn = false;
        if(GameObject.Find("ShowTips") != null){            	
        GameObject.Find("ShowTips").SendMessage("ProveriTips");
        GameObject.Find("ShowTips").GetComponent <Toggle>().isOn = false;}
        P = 0;
        isActive = true;
        granade_Okidac = false;
        fired = false;
        animRun = false;
        if (!main_init._unlimitAmmo) {
            GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "0/1";
        }
        if (main_init._unlimitAmmo) {
            GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "1/1";
        }

		gauge1 = GameObject.Find("Gauge1");
		gauge1anim = gauge1.GetComponent<Animator>();

		gauge2 = GameObject.Find("Gauge2");
		gauge2anim = gauge2.GetComponent<Animator>();

        StartCoroutine(StartGauges());
    }

    /// <summary>
    /// Waits three frames and turns tips off again, then starts the gauge intros after 1 s.
    /// </summary>
    IEnumerator StartGauges(){ 
		
        buildOnOff();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();     
        showTips.tipsOn = false;
        if(GameObject.Find("ShowTips") != null){
        GameObject.Find("ShowTips").SendMessage("ProveriTips");
        showTips.tipsOn = false;
        GameObject.Find("ShowTips").GetComponent <Toggle>().isOn = false;}
        

        yield return new WaitForSeconds(1);

		gauge1anim.Play("gauge1Intro");
		gauge2anim.Play("gauge2Intro");

	}

    IEnumerator changeBool()
    {
        yield return new WaitForEndOfFrame();
        orozFlint.cocked = false;
    }


    public void buildOnOff() {
        if (main_init.buildPressed)
            {
                StartCoroutine(BuilderOn());
            }else{
                StartCoroutine(BuilderOff());
                }
    }

    /// <summary>
    /// The toggle is locked while this runs. With the default waits, the sounds play 0.7 s and 1.2
    /// s after the first frame, and the toggle unlocks 1.55 s after that, about 2.75 s in all.
    /// </summary>
    IEnumerator BuilderOn() {
        main_init.animRun = true;
        buildGO1.SetActive(true);
        buildGO2.SetActive(true);
        GameObject.Find("build_btn").GetComponent<Toggle>().interactable = false;
        yield return new WaitForEndOfFrame();
        build1Anim.Play("BuldGO1_intro");
        build2Anim.Play("BuldGO2_intro");
        yield return new WaitForSeconds(cekajZvuk1Intro);
        okidacSrc.PlayOneShot(buildGO1Snd);
        yield return new WaitForSeconds(cekajZvuk2Intro);
        okidacSrc.PlayOneShot(buildGO2Snd);
        yield return new WaitForSeconds(cekajZvuk1Intro+cekajZvuk2Intro+.35f);
        main_init.animRun = false;
        if(GameObject.Find ("build_btn") != null){
        GameObject.Find("build_btn").GetComponent<Toggle>().interactable = true;
        }
        prviUlaz = false;
    }

    /// <summary>
    /// Each object's reverse animation starts before its optional sound. The objects are
    /// deactivated 0.68 s after the second sound, about 1.28 s after the start when both sounds
    /// play.
    /// </summary>
    IEnumerator BuilderOff()
    {
        main_init.animRun = true;
        GameObject.Find("build_btn").GetComponent<Toggle>().interactable = false;
        buildGO1.GetComponent<Animation>().Play("BuldGO1_intro_rev");
        if (!prviUlaz || main_init.buildPressed)
        {
        yield return new WaitForSeconds(cekajZvuk1Outro);
        okidacSrc.PlayOneShot(buildGORevSnd);
        }
        yield return new WaitForEndOfFrame();
        buildGO2.GetComponent<Animation>().Play("BuldGO2_intro_rev");
        if (!prviUlaz){
        yield return new WaitForSeconds(cekajZvuk2Outro);
        okidacSrc.PlayOneShot(buildGORevSnd2);
        }
        yield return new WaitForSeconds(.68f);
        buildGO1.SetActive(false);
        yield return new WaitForEndOfFrame();
        buildGO2.SetActive(false);
        main_init.animRun = false;
        GameObject.Find("build_btn").GetComponent<Toggle>().interactable = true;

        prviUlaz = false;
    }


    void Pucaj() {
        if (opalio_cekaj) {
        } else {
            // All seven conditions must hold. If any one fails, the click falls through to the
            // dry-fire check in OnMouseOver.
            if (orozFlint.cocked && DragBall.zrnoIn && DragBarut.powdered && sipkaFlint.rodRammed && DragCap.capOn && setTrigger.isSet && !rifleRotate.musketRot) {
                Debug.Log("OBICAN PUCAJ2");
                StartCoroutine(changeBool());
                StartCoroutine("WaitAnim");
            }
            opalio_cekaj = false;
        }
    }

    /// <summary>
    /// Hides the cap sprite and after 0.25 s reparents Kapisla to GO_To_Transform. After 0.1 s it
    /// marks fired, clears animRun and plays capSpawn. After 0.4 s it respawns the ball, and it
    /// restores the cap's scale 0.2 s later, about 0.95 s in all.
    /// </summary>
    IEnumerator lskjuciKapislu() {
        Kapisla.GetComponent<SpriteRenderer>().enabled = false;
        Kapisla.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(0.25f);
        capParent = GO_To_Transform.transform;
        Kapisla.transform.parent = capParent;
        Kapisla.GetComponent<BoxCollider>().enabled = true;
        Kapisla.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(0.1f);
        fired = true;
        animRun = false;
        GameObject.Find("GameObject").GetComponent<Animator>().Play("RifleIdle");

        if (!Kapisla.GetComponent<Animator>().enabled){
        Kapisla.GetComponent<Animator>().enabled = true;
        }
        Kapisla.GetComponent<Animator>().Play("capSpawn");

        MetakZrno.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(0.4f);
        MetakZrno.GetComponent<Animator>().Play("zrnoSpawn");
        MetakZrno.GetComponent<BoxCollider>().enabled = true;

        if (!MetakZrno.GetComponent<SpriteRenderer>().enabled){
        MetakZrno.GetComponent<SpriteRenderer>().enabled = true;
        }
        Kapisla.GetComponent<SpriteRenderer>().enabled = true;
        yield return new WaitForSeconds(.2f);
        Kapisla.transform.localScale = new Vector3(1, 1, 1);
    }

    void SmokeEndAnim() {
        // Emits 40 particles at once from the "Smoke" object found in OnEnable.
        SmokeEndEff.GetComponent<ParticleSystem>().Emit(40);
    }


    /// <summary>
    /// Starts the recoil 0.05 s in and clears the loading flags. Steam follows after 0.2 s, fired
    /// is set 0.15 s later, and the ad check runs after another 0.3 s.
    /// </summary>
    IEnumerator WaitAnim() {



		animRun = true;
        yield return new WaitForSeconds (0.05f);
        GameObject.Find("GameObject").GetComponent<Animator>().Play("MusketRecoil");
		gauge1anim.Play("gauge1Off");
		gauge2anim.Play("gauge2Off");
        Eff();
        P = P + 1;
        sipkaFlint.rodRammed = false;
        GameObject.Find("Oroz").GetComponent< Animator >().Play("orozDecock");
        OKA.Play("Okidac_back");
        if (setTriggerBool)
        {
            setTrigger.isSet = false;

        }
        Debug.Log("setTrigger isset je " + setTrigger.isSet);
        DragBall.zrnoIn = false;
        DragCap.capOn = false;
        DragBarut.powdered = false;
        StartCoroutine (lskjuciKapislu());
        ZvukPucnja();

        if (!main_init._unlimitAmmo) {
            GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "0/1";
        }

        yield return new WaitForSeconds (0.2f);
        okidacSrc.PlayOneShot (Steam);

        yield return new WaitForSeconds (0.15f);
        fired = true;
		animRun = false;
        GameObject.Find("GameObject").GetComponent<Animator>().Play("RifleIdle");
        // The trigger returns forward here only if the button is already released; otherwise
        // OnMouseUp does it.
        if (!pressed){
        OKA.Play ("Okidac_fwd");
            Debug.Log("Pusten okidac");
                }
        yield return new WaitForSeconds(0.3f);
        if (!main_init._unlimitAmmo){
                // With limited ammo, the fourth shot calls SarzerReklama and resets P; with
                // unlimited ammo, the eighth does.
                if (P >= 4) {
					main_init.SarzerReklama ();
                    P = 0;
                }
            } else {
                if (P >= 8) {
					main_init.SarzerReklama(); 
                    P = 0;
                }
            }
    }

    void ZvukPucnja() {
        // The random factor scales the pitch; for example, 1.02 at a timeScale of 0.5 gives 0.51.
        RanRange = Random.Range (0.95f, 1.05f);
		okidacSrc.pitch = RanRange * Time.timeScale;
        okidacSrc.volume = 1.0f;
        okidacSrc.PlayOneShot(GunShot);
    }

    void Eff() {

        transform.parent.Find("eff_pucaj").GetComponent<ParticleSystem>().Play();
	// Any exception from this call is swallowed, so the shot continues without the extra effects.
	try{
		_initScript_globalVar.a_PucajnEfekti();
	}catch{
	
	}
       
       
    }

    void OnMouseUp(){
		// Returns the trigger, plays the release sound and unlatches pressed so the next click can
		// act.
		OKA.Play ("Okidac_fwd");
		okidacSrc.PlayOneShot (LockedRelease);
		pressed = false;
	}


}
