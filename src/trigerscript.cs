/*
 * Drives a gun trigger. A press plays trigger, hammer and sound cues chosen by the Colt and
 * SingleShot settings and the backtriger cock state; triggerWait then advances guncontrol.metakid,
 * flags the shot and pulses RecoilOn, and a release resets the trigger and its markers. The
 * component also shows or hides two build objects with timed animations according to
 * main_init.buildPressed, holding main_init.animRun and locking build_btn while they play, and
 * CheckPitch matches audio pitch to Time.timeScale.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class trigerscript : MonoBehaviour
{
    private float nextFire;
    public static bool RecoilOn;
    public GameObject triggerObj;
    public AudioSource TrigerAudioCock;
    public AudioSource TrigerAudioDryShot;
    public AudioSource TrigerAudioRelease;
    /// <summary>
    /// Set by a shot and cleared only in OnMouseUp, so holding Fire1 over the trigger fires once
    /// per press.
    /// </summary>
    bool pressed;
    Animator animeTrigger;
    public bool Colt;
    public bool SingleShot;
    [Header("BUILD")]
    public GameObject buildGO1;
    public GameObject buildGO2;
    Animation build1Anim;
    Animation build2Anim;
    public GameObject Special_GO_1;
    Animator spec1Anim;
    Animation svetlaAnim;
    Animation spec4Anim;

    AudioSource aud;
    public AudioClip steamRelease;
    public AudioClip buildGO1Snd;
    public AudioClip buildGO2Snd;
    public AudioClip buildGORevSnd;
    public AudioClip buildGORevSnd2;
    public float fireRate = 2.1f;
    public float animRun1Last = 1.1f;
    public float animRun2Last = 0.68f;
    public float cekajZvuk1Intro = 0.7f;
    public float cekajZvuk2Intro = 0.5f;
    public float cekajZvuk1Outro = 0.1f;
    public float cekajZvuk2Outro = 0.5f;
    /// <summary>
    /// True until the first BuilderOn or BuilderOff completes. On that first pass BuilderOn leaves
    /// build_btn usable, and BuilderOff skips the reverse sounds unless buildPressed is set.
    /// </summary>
    bool prviUlaz = true;

  /// <summary>
  /// Each re-enable refreshes pitch and gauge state, and if a build animation was marked running,
  /// the build objects are shown or hidden again.
  /// </summary>
  void OnEnable(){
      StartCoroutine(CheckPitch());
      if(main_init.animRun)
      {
          buildOnOff();
      }
  }

  IEnumerator CheckPitch()
  {
      // The 0.05 s wait also lets Start cache aud and spec1Anim when OnEnable runs first. Example:
      // a timeScale of 0.3 gives buildGO1 a pitch of 0.3, while aud is held at 0.45.
      yield return new WaitForSeconds(0.05f);
      GameObject.Find("_init").SendMessage("slowdown");
      if(buildGO1 != null)
      {
          buildGO1.GetComponent<AudioSource>().pitch = Time.timeScale;
      }
      aud.pitch = Time.timeScale;
      if(Time.timeScale < 0.45f)
      {
        aud.pitch = 0.45f;
      }
      if(main_init.buildPressed)
      {
        // With the build shown and rounds left, an unlocked trigger readies the _rotateRev
        // animation at multiplier 0.97; other cases go to Uspori.
        if(guncontrol.brojacmetkova > 0){
            if(!lockSC.locktrig)
            {
              _rotateRev.mnozilac = 0.97f;
              _rotateRev.animReady = true;
              _rotateRev.called = false;
              Debug.Log(" INVERSE ANIM ");
            }
            else
            {
              Uspori();
            }
        }
        else{
          Uspori();
        }

      }
      else{
        if(guncontrol.brojacmetkova > 0 && !lockSC.locktrig){
          spec1Anim.Play("gaugeOn");
        }
      }
  }

  /// <summary>
  /// Slows _rotateRev (multiplier 3.1, not ready, called set) and turns the gauge off, but only
  /// while rounds remain and lockSC.locktrig is false.
  /// </summary>
  void Uspori()
  {
    if(guncontrol.brojacmetkova > 0 && !lockSC.locktrig){
      _rotateRev.mnozilac = 3.1f;
      _rotateRev.animReady = false;
      _rotateRev.called = true;
      spec1Anim.Play("gaugeOff");
      Debug.Log("SPEED DOWN PROSAO");
    }
  }

  void Start()
  {
      aud = GetComponent<AudioSource>();
      pressed = false;
      animeTrigger = triggerObj.GetComponent<Animator>();
      RecoilOn= false;
      spec1Anim = Special_GO_1.GetComponent<Animator>();
      if(buildGO1 != null)
      {
        buildGO1.GetComponent<AudioSource>().pitch = Time.timeScale;
      }
      build1Anim = buildGO1.GetComponent<Animation>();
      build2Anim = buildGO2.GetComponent<Animation>();
      buildOnOff();
  }

  public void buildOnOff()
  {
      if(main_init.buildPressed)
      {
        Debug.Log("Ukljucen opet 1");
        StartCoroutine(BuilderOn());
        StartCoroutine(CheckPitch());
      }
      else
      {
        StartCoroutine(BuilderOff());
      }
  }

  IEnumerator BuilderOn()
  {
      main_init.animRun = true;
      buildGO1.SetActive(true);
      buildGO2.SetActive(true);
      if(GameObject.Find("build_btn") != null){
        // On the first pass animRun is cleared at once and the toggle stays usable; later passes
        // lock the toggle until the intro finishes.
        if(prviUlaz)
        {
          main_init.animRun = false;
          GameObject.Find("build_btn").GetComponent<Toggle>().interactable = true;
        }
        else
        {
          GameObject.Find("build_btn").GetComponent<Toggle>().interactable = false;
        }

      }
      //pozovi animaciju
      yield return new WaitForEndOfFrame();
      svetlaAnim = GameObject.Find("Svetla").GetComponent<Animation>();
      build1Anim.Play("BuldGO1_intro");
      build2Anim.Play("BuldGO2_intro");
      // With the default waits, the first sound plays 0.7 s into the intros, and the second clip
      // plays at 1.2 s and again at 1.7 s.
      yield return new WaitForSeconds(cekajZvuk1Intro);
      aud.PlayOneShot(buildGO1Snd);
      yield return new WaitForSeconds(cekajZvuk2Intro);
      aud.PlayOneShot(buildGO2Snd);
      yield return new WaitForSeconds(cekajZvuk2Intro);
      aud.PlayOneShot(buildGO2Snd);
        yield return new WaitForSeconds(animRun1Last - cekajZvuk1Intro - cekajZvuk2Intro);
      main_init.animRun = false;
      if(GameObject.Find("build_btn") != null){
        GameObject.Find("build_btn").GetComponent<Toggle>().interactable = true;
      }
      prviUlaz = false;
  }

  IEnumerator BuilderOff()
  {
      main_init.animRun = true;
      GameObject.Find("build_btn").GetComponent<Toggle>().interactable = false;
      buildGO1.GetComponent<Animation>().Play("BuldGO1_intro_rev");
      // The hide run from Start with buildPressed false is the first pass, so it plays no reverse
      // sounds; later hides play buildGORevSnd at 0.1 s and 0.3 s.
      if(!prviUlaz || main_init.buildPressed)
      {
        yield return new WaitForSeconds(cekajZvuk1Outro);
        aud.PlayOneShot(buildGORevSnd);
        yield return new WaitForSeconds(cekajZvuk1Outro);
        yield return new WaitForSeconds(cekajZvuk1Outro);
        aud.PlayOneShot(buildGORevSnd);
      }
      yield return new WaitForEndOfFrame();
      buildGO2.GetComponent<Animation>().Play("BuldGO2_intro_rev");
      if(!prviUlaz)
      {
        yield return new WaitForSeconds(cekajZvuk2Outro);
        aud.PlayOneShot(buildGORevSnd2);
      }
      yield return new WaitForSeconds(animRun2Last);
      buildGO1.SetActive(false);
      yield return new WaitForEndOfFrame();
      buildGO2.SetActive(false);
      main_init.animRun = false;
      GameObject.Find("build_btn").GetComponent<Toggle>().interactable = true;
      prviUlaz = false;
  }

    void Update()
    {
        if(guncontrol.trigger){
        StartCoroutine("okiwait");
        }
    }

    void OnMouseOver()
    {
        // A shot needs Fire1 held, fireRate seconds since the last shot, and no finger down on the
        // other parts. Example: firing at t = 5 with fireRate 2.1 blocks the next shot until after
        // t = 7.1, and until OnMouseUp clears pressed.
        if (Input.GetButton("Fire1") && Time.time > nextFire && !DragObjRev.prstDole && !chamber3d.prstDole && !backtriger.prstDole && !lockSC.prstDole && !gunempty.prstDole)
        {
            nextFire = Time.time + fireRate;
            if(!pressed)
            {
                pressed = true;
				Pucaj();
            }
        }
    }

	void Pucaj()
	{
		pressed = true;
		chamber3d.spinTap = false;
		StartCoroutine("triggerWait");
		if(!Colt && !SingleShot)
		{
		  GameObject.Find("Indicator").GetComponent<SpriteRenderer>().enabled = true;  
		}
		// Multi-shot guns pull fully when uncocked (a Colt also cocks its hammer) and run
		// triggerDoKraja when already cocked. Single-shot guns pick decock, half-cock or full pull
		// from backtriger, with the loud dry click only while the trigger is locked.
		if(!SingleShot)
			{
			 if(!backtriger.cock)
			   {
	         animeTrigger.Play("triggeranim");
	         if(Colt)
	         {
	          GameObject.Find("Oroz").GetComponent<Animator>().Play("orozCock");
	         }
			   TrigerAudioCock.Play();
			   }
			 else
			  {
	       animeTrigger.Play("triggerDoKraja");
			   TrigerAudioCock.Play();
			  }
			}
			else
			{
				if(!backtriger.cock && !backtriger.halfcock)
			     {
			     animeTrigger.Play("triggerdecock");
			     TrigerAudioDryShot.volume = 0.35f;
			     TrigerAudioDryShot.Play();
			     }
			   else if(backtriger.halfcock)
			     {
			       TrigerAudioDryShot.volume = 0.35f;
			       TrigerAudioDryShot.Play();
			       animeTrigger.Play("triggerMalo");
			       GameObject.Find("Oroz").GetComponent<Animator>().Play("orozHalfCockMalo"); 
			     }
			   else if(backtriger.cock)
			   {
			     animeTrigger.Play("triggeranim");
			     if(lockSC.locktrig)
			     {
			       TrigerAudioDryShot.volume = 1f;
			        TrigerAudioDryShot.Play();
			     }
			   }
			   else{
			   }
			 GameObject.Find("skripta").SendMessage("PozHelp");
			}
	}

    /// <summary>
    /// A direct click skips the fireRate and pressed checks and is blocked only by
    /// chamber3d.prstDole.
    /// </summary>
    void OnMouseDown()
    {
        if(!chamber3d.prstDole)
        {
		  Pucaj();
        }
    }

    IEnumerator triggerWait()
    {
        if(!SingleShot)
        {
          if(!backtriger.cock && !lockSC.locktrig)
          {
            if(!backtriger.backtrig1)
            {
              // While backtriger.backtrig1 is false, metakid steps down by 60 and wraps. With 5
              // rounds, 120 becomes 60 and 60 becomes 300; with 6 rounds, 60 becomes 360.
              if(guncontrol.bulletnumber == 5)
              {
                if(guncontrol.metakid <= 60)
                {
                  guncontrol.metakid = 300;
                }
                else
                {
                  guncontrol.metakid -= 60;
                }
              }
              if(guncontrol.bulletnumber == 6)
              {
                if(guncontrol.metakid <= 60)
                {
                  guncontrol.metakid = 360;
                }
                else
                {
                  guncontrol.metakid -= 60;
                }
              }
            }
            backtriger.cock = false;
          }
        }
        if(!Colt && !SingleShot)
        {
		 GameObject.Find("CockInd").transform.localPosition = new Vector3(0,0.05f,0); 
        }
		yield return new WaitForSeconds(0.05f);
        
        if(Colt)
        {
         GameObject.Find("Oroz").GetComponent<Animator>().Play("orozDecockF");
        }

        // A fully cocked single-shot gun with backtrig1 set drops its hammer and clears cock 0.06
        // s later.
        if(SingleShot && backtriger.cock && !backtriger.halfcock && backtriger.backtrig1)
        {
          GameObject.Find("Oroz").GetComponent<Animator>().Play("orozDecockF");
          yield return new WaitForSeconds(0.06f);
          backtriger.cock = false;
        }
        
        yield return new WaitForSeconds(0.015f);
        StartCoroutine("okiwait");
        // About 0.065 s after the press (0.125 s after a single-shot decock), the shot is flagged
        // to guncontrol and RecoilOn stays true for 0.15 s. After that, cock and backtrig1 are
        // cleared for every gun type.
        guncontrol.metakminustrig = true;
        RecoilOn = true;
        yield return new WaitForSeconds(0.15f);
        RecoilOn = false;

        backtriger.backtrig1 = false;
        backtriger.cock = false;
    }

    IEnumerator okiwait()
    {
        yield break;
    }

    public void eff()
    {
        transform.parent.Find("eff_pucaj").GetComponent<ParticleSystem>().Play();
        aud.PlayOneShot(steamRelease);
        if(main_init.buildPressed)
        {
          svetlaAnim.Play("paliSvetla");
          Debug.Log("\t\tpaliSvetla");
        }

        try
        {
          _initScript_globalVar.a_PucajnEfekti();
        }
        catch(System.Exception)
        {

        }

        // At one round or fewer the gauge goes off, and with the build shown _rotateRev is slowed
        // as in Uspori, though called is left unchanged.
        if(guncontrol.brojacmetkova <= 1)
        {
          spec1Anim.Play("gaugeOff");
          if(main_init.buildPressed)
          {
              _rotateRev.mnozilac = 3.1f;
              _rotateRev.animReady = false;
              Debug.Log("SPEED DOWN PROSAO");
          }
        }
    }


    void OnMouseUp()
    {
	// A half-cocked hammer gets the short return animations; otherwise the trigger goes back to
	// idle.
	if(!backtriger.halfcock)
	{
	  animeTrigger.Play("triggeriddle");
	}
	else
	{
	 animeTrigger.Play("triggerMaloBack");
	 GameObject.Find("Oroz").GetComponent<Animator>().Play("orozHalfCockMaloBack");
	}
      TrigerAudioRelease.
      volume = 0.3f;

	  TrigerAudioRelease.Play();
      pressed = false;
        if(!Colt && !SingleShot)
        {
        GameObject.Find("Indicator").GetComponent<SpriteRenderer>().enabled = false;
       	GameObject.Find("CockInd").transform.localPosition = new Vector3(0,0,0);
         	
        }
    }

}
