/*
 * Fires the pistol while the mouse is over the trigger and Fire1 is held, at most once every
 * fireRate seconds. OnMouseOver plays the pull animation and a Locked click when firing can't
 * happen, then may call Pucaj. Pucaj fires only when the trigger has been released since the last
 * shot (be_click), the lock is off, a round is chambered and the count is at least 1. A shot plays
 * effects and sound, adds to P, lowers the count, cycles the slide and back trigger, and starts
 * the recoil and shell coroutines. OnMouseUp clears be_click and pressed so the next press can
 * fire again.
 */
using UnityEngine;
using System.Collections;

public class be_trigger : MonoBehaviour {
    public AudioClip GUN_FIRE;
    public AudioClip Shells_falls;
	public AudioClip Locked;
	public static bool be_click = false;

	/// <summary>
	/// Static, so all instances share it. It is set on the first handled frame of a press and
	/// cleared on release, so the Locked checks run once per press.
	/// </summary>
	private static bool pressed;
    private float nextFire;
	public float fireRate = 0.15f;
	/// <summary>
	/// Set when Pucaj starts and cleared before it returns after the firing block. A call that
	/// finds it set returns at once.
	/// </summary>
	private bool opalio_cekaj = false;
    private bool opalio_single_ne_pucaj_vise=false;
    public AudioClip rel_fwd;
 
	GameObject hg_go;
	Animation bta;

	/// <summary>
	/// Caches the recoil Animation on "MasterParent" and the shell objects. The dummy shell sprite
	/// starts hidden.
	/// </summary>
	void OnEnable ()
        {
	   be_trigger.be_click = false;
        hg_go = GameObject.Find("MasterParent");
		bta = hg_go.GetComponent<Animation>();
		
		
		
		
		CauraEff = GameObject.Find("Caure");
        DummyShell = GameObject.Find("CauraCev");
                DummyShell.GetComponent<SpriteRenderer>().enabled = false;
      
    }
	
	
	/// <summary>
	/// Counts shots fired by Pucaj. be_clip_script compares it with max_bullets*4 and resets it.
	/// </summary>
	public static int P = 0;
	
     void Start()
        {
           be_trigger.P = 0;
        
        }
		
    void OnMouseOver()
    {



            GameObject trigger_go = GameObject.Find("be_004_trigger");
            AudioSource sounds = trigger_go.GetComponent<AudioSource>();
            Animation anim = trigger_go.GetComponent<Animation>();

            // Example: with fireRate 0.15, a hold handled at Time.time 2.00 is next handled on the
            // first frame after 2.15.
            if (Input.GetButton("Fire1") && Time.time > nextFire)
            {
                nextFire = Time.time + fireRate;

                if (!pressed)
                {
                    pressed = true;
                    anim.Play("be_trigger_pull_off");
                    // If the back trigger is cocked and the slide is not held back, a trigger pull
                    // drops it forward at four times speed.
                    if (be_back_trigger.be_trigger && !be_reload_script.be_reloaded)
                    {
                        GameObject.Find("be_004_back_trigger").SendMessage("b_trig_fwdX4");
                        be_back_trigger.be_trigger = false;
                    }

                    // At most one Locked sound plays per press, for the first check that fails: no
                    // chambered round, lock on, magazine out, or an empty count.
                    if (!be_reload_script.be_OnceReloaded)
                    {
                        sounds.PlayOneShot(Locked);
                    }
                    else if (be_lock_script.be_locked)
                    {
                        sounds.PlayOneShot(Locked);
                    }
                    else if (!be_clip_script.be_click)
                    {
                        sounds.PlayOneShot(Locked);
                    }
                    else if (bereta_bullets.Bullets_Be == 0)
                    {
                        sounds.PlayOneShot(Locked);
                    }
                }

                // Pucaj is reached only when one of the lock flags is set. With _unlimitAmmo set,
                // the magazine must also be in.
                if (be_lock_script.be_fire || be_lock_script.be_locked) { if (!main_init._unlimitAmmo) { Pucaj(); } else { if (main_init._unlimitAmmo && be_clip_script.be_click) { Pucaj(); } } }
                
            }

            }

    void Pucaj()
    {

        if (opalio_cekaj)
        {
            return;
        }
        opalio_cekaj = true;


        GameObject trigger_go = GameObject.Find("be_004_trigger");
        AudioSource sounds = trigger_go.GetComponent<AudioSource>();
        Animation anim = trigger_go.GetComponent<Animation>();
        GameObject be_go = GameObject.Find("be_004_reload_part");
        Animation be = be_go.GetComponent<Animation>();

        anim.Play("be_trigger_pull_off");

        // be_click is set by a shot and cleared only in OnMouseUp. Holding Fire1 therefore gives
        // one shot per press, even though Pucaj keeps being called every fireRate.
        if (!be_trigger.be_click && !be_lock_script.be_locked && be_reload_script.be_OnceReloaded && bereta_bullets.Bullets_Be >= 1)
        {


            transform.parent.Find("eff_pucaj").GetComponent<ParticleSystem>().Play();
            // Any exception from a_PucajnEfekti is discarded, so the rest of the shot still runs.
            try
            {
                _initScript_globalVar.a_PucajnEfekti();
            }
            catch (System.Exception e) { }


            anim.Play("be_trigger_pull_off");
            sounds.PlayOneShot(GUN_FIRE);
            be_trigger.be_click = true;

           

            StartCoroutine("WaitCaure");
            
            P++;
          

            be.Play("be_reload_part_back");

           
            GameObject.Find("BulletSprite").GetComponent<SpriteRenderer>().enabled = false;
            DummyShell.GetComponent<SpriteRenderer>().enabled = true;
           
            // The count is read before dec_bulets_be, so 1 means this shot uses the last round.
            // The slide then snaps back at four times speed, and be_reloaded marks it as held
            // open.
            if (bereta_bullets.Bullets_Be == 1)
            {
                    be["be_reload_part_back"].normalizedTime = 0.0f;
                    be["be_reload_part_back"].speed = 4f;
                    be.CrossFade("be_reload_part_back");
                    be_reload_script.be_reloaded = true;
            }

            // Sends forward and then back, so the back-trigger animation ends on the back motion
            // whatever its state was before. The flag is set to match.
            GameObject.Find("be_004_back_trigger").SendMessage("b_trig_fwdX4");
            GameObject.Find("be_004_back_trigger").SendMessage("b_trig_back");
            be_back_trigger.be_trigger = true;

            StartCoroutine(WaitAnim());

            GameObject itemGO = GameObject.Find("bereta_gui_bullets");
            bereta_bullets bullets_be = itemGO.GetComponent<bereta_bullets>();
            bullets_be.dec_bulets_be();

        }
        opalio_cekaj = false;

    }

	    /// <summary>
	    /// Plays the recoil from its start at speed 4, then after 0.055 s plays it in reverse from
	    /// its end at speed -2.5.
	    /// </summary>
	    IEnumerator WaitAnim(){
         
       bta["be_recoil_back"].normalizedTime = 0.0f;
       bta["be_recoil_back"].speed = 4.0f;
       bta.Play("be_recoil_back");
       yield return new WaitForSeconds(0.055f);

       bta["be_recoil_back"].normalizedTime = 1.0f;
       bta["be_recoil_back"].speed = -2.5f;
       bta.Play("be_recoil_back");
        
    }
	/// <summary>
	/// When rounds remain and one is chambered, releasing shows the chambered-round sprite again.
	/// </summary>
	void OnMouseUp()
    {

          pressed = false;
            if (bereta_bullets.Bullets_Be > 0 && be_reload_script.be_OnceReloaded)
            {
                        GameObject.Find("BulletSprite").GetComponent<SpriteRenderer>().enabled = true;
            }
        GameObject trigger_go = GameObject.Find("be_004_trigger");
        Animation anim = trigger_go.GetComponent<Animation>();
             anim.Play("be_trigger_pull_up");
        if (be_trigger.be_click)
            {
                 be_trigger.be_click = false;
                 anim.Play("be_trigger_pull_up");
            }

	}

    /// <summary>
    /// After 1.1 s, plays Shells_falls on the trigger's AudioSource.
    /// </summary>
    IEnumerator Shells()
    {
        yield return new WaitForSeconds(1.1f);
        GameObject trigger_go = GameObject.Find("be_004_trigger");
        AudioSource sounds = trigger_go.GetComponent<AudioSource>();
        sounds.PlayOneShot(Shells_falls);
    }

    private GameObject CauraEff;
    private GameObject DummyShell;


    void ShellsAnim()
    {

        CauraEff.GetComponent<ParticleSystem>().Emit(1);
    }
    /// <summary>
    /// This first resumes after dec_bulets_be in Pucaj has run, so the count it reads is the one
    /// after the shot. After the last round the slide stays back and rel_fwd is not played.
    /// </summary>
    IEnumerator WaitCaure()
    {
        // After 0.05 s, hides the dummy shell and emits one shell particle in its place.
        yield return new WaitForSeconds(0.05f);

        DummyShell.GetComponent<SpriteRenderer>().enabled = false;

        ShellsAnim();

        if (bereta_bullets.Bullets_Be>0)
        {
        GameObject be_go = GameObject.Find("be_004_reload_part");
        Animation be = be_go.GetComponent<Animation>();
        be.Play("be_reload_part_fwd");
        }
       
        // After a further 0.13 s, plays the forward click only while rounds remain.
        yield return new WaitForSeconds(0.13f);

        if (bereta_bullets.Bullets_Be > 0)
        {
            GameObject trigger_go = GameObject.Find("be_004_trigger");
            AudioSource sounds = trigger_go.GetComponent<AudioSource>();
            sounds.PlayOneShot(rel_fwd);
        }
        
      


    }
}
