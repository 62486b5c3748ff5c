/*
 * Handles the assault rifle trigger. On each frame the pointer is over the trigger with Fire1 held
 * and the rate timer elapsed, it either plays a dry click or calls Pucaj, depending on the fire
 * mode. Pucaj checks static flags owned by as_lock, as_silencer, as_reload_script and
 * assault_bullets before firing. A shot plays muzzle, sound, recoil, panel and shell effects, then
 * takes one round through assault_bullets. OnMouseUp clears the press latches and plays the
 * trigger release animation.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class as_trigger : MonoBehaviour {

	/// <summary>
	/// Seconds between accepted presses. OnMouseOver adds it to Time.time to set nextFire, so with
	/// 2.1 a press at t=5.0 blocks the next one until after t=7.1.
	/// </summary>
	public float fireRate = 2.1f;
	private float nextFire;
	public static bool as_clicked = false;
	
    public Transform as_006_silencer_1;

    /// <summary>
    /// Set while Pucaj runs, so a re-entrant call returns at once.
    /// </summary>
    bool opalio_cekaj = false;
    /// <summary>
    /// Latch for semi and round modes. It is set on the first shot of a press and cleared only in
    /// OnMouseUp, so holding the button fires once.
    /// </summary>
    bool opalio_single_ne_pucaj_vise = false;

    public AudioClip GunShot;
    public AudioClip Shells_falls;
    public AudioClip Locked;
    public AudioClip Silenced_Shot;
    public AudioClip rel_fwd;

    /// <summary>
    /// Static latch so the dry click plays only once per press, shared by every instance and
    /// cleared in OnMouseUp.
    /// </summary>
    static bool pressed = false;

    public AudioSource AudioPitch;

    GameObject hg_go;
    Animation bta;

    /// <summary>
    /// Static count of shots fired, reset to zero in Start.
    /// </summary>
    public static int P;

    /// <summary>
    /// Shots fired since the last smoke puff, used by the smoke check in Pucaj.
    /// </summary>
    int bFired;

    GameObject CauraEff;
    GameObject DummyShell;



    void OnEnable()
    {
        as_clicked = false;

        // Scene objects are looked up by name each time the component is enabled. MasterParent
        // carries the recoil animation driven by WaitAnim, and the shell sprite stays hidden until
        // a shot.
        hg_go = GameObject.Find("MasterParent");
        bta = hg_go.GetComponent<Animation>();

        AudioPitch = GetComponent<AudioSource>();

        CauraEff = GameObject.Find("Caure");
        DummyShell = GameObject.Find("CauraCev");
        DummyShell.GetComponent<SpriteRenderer>().enabled = false;

    }

	void Start () {
        P = 0;
        bFired = 0;	
	}

    void ShellsAnim()
    {
        CauraEff.GetComponent<ParticleSystem>().Emit(1);
    }

	void OnMouseOver () {

		// These lookups run on every frame the pointer is over the collider.
		GameObject trigger_go = GameObject.Find("as_006_trigger");
        Animation Anim_as_trg = trigger_go.GetComponent<Animation>();
        AudioSource AudSrc_as_trg = trigger_go.GetComponent<AudioSource>();


		// The rate gate covers both the dry click and firing, and nextFire moves forward even when
		// no shot is made.
		if(Input.GetButton("Fire1") && Time.time > nextFire){
			nextFire = Time.time + fireRate;

            if (!pressed)
            {              
                pressed = true;

                // One click however many conditions fail.
                if (!as_reload_script.as_OnceReloaded)
                {
                    Anim_as_trg.Play("as_trigger_pull_up");
                    AudSrc_as_trg.PlayOneShot(Locked);
                }

                else if (as_lock.as_locked)
                {
                    Anim_as_trg.Play("as_trigger_pull_up");
                    AudSrc_as_trg.PlayOneShot(Locked);
                }

                else if (!as_clip_button.as_clip)
                {
                    Anim_as_trg.Play("as_trigger_pull_up");
                    AudSrc_as_trg.PlayOneShot(Locked);
                }

                else if (assault_bullets.Bullets_AR == 0)
                {
                    Anim_as_trg.Play("as_trigger_pull_up");
                    AudSrc_as_trg.PlayOneShot(Locked);
                }

            }

            // Single-shot modes fire only once until the button is released.
            if (as_lock.as_semi || as_lock.as_round)
            {
                if (!opalio_single_ne_pucaj_vise)
                {
                    opalio_single_ne_pucaj_vise = true;
                    Pucaj();
                }
            }
            else if (as_lock.as_auto || as_lock.as_semi || as_lock.as_round)
            {
                Pucaj();
            }

		}


	}



   void Pucaj()
    {
        if (opalio_cekaj == true)
        {
            return;
        }
        else
        {
            opalio_cekaj = true;

            GameObject trigger_go = GameObject.Find("as_006_trigger");
            Animation Anim_as_trg = trigger_go.GetComponent<Animation>();
            AudioSource AudSrc_as_trg = trigger_go.GetComponent<AudioSource>();

            //Panel

            GameObject as_panel = GameObject.Find("as_006_panel");
            Animation Anim_as_panel = as_panel.GetComponent<Animation>();

            // A shot needs the lock off, no silencer animation running, a completed reload and at
            // least one round. Otherwise nothing happens except clearing opalio_cekaj.
            if ((as_lock.as_locked == false) && (as_silencer.sil_anim_on == false) && (as_reload_script.as_OnceReloaded == true) && (assault_bullets.Bullets_AR >= 1))
            {

                Anim_as_trg.Play("as_trigger_pull_up");
                bFired = bFired + 1;
                if (as_silencer.silencer_on == false)
                {
                    transform.parent.Find("eff_pucaj").GetComponent<ParticleSystem>().Play();
                    AudSrc_as_trg.PlayOneShot(GunShot);

                    // Bullets_AR is decremented only at the end of Pucaj, so 1 here means this is
                    // the last round. Smoke plays if more than 22 shots came since the last puff,
                    // for example on the 23rd shot that empties the magazine, and then the counter
                    // restarts.
                    if ((assault_bullets.Bullets_AR == 1) && (bFired > 22))
                    {
                        transform.parent.Find("SmokeF").GetComponent<ParticleSystem>().Play();
                        bFired = 0;
                    }
                }
                if (as_silencer.silencer_on == true)
                {
                    transform.parent.Find("eff_pucaj_2").GetComponent<ParticleSystem>().Play();
                    AudSrc_as_trg.PlayOneShot(Silenced_Shot);
                }

                // Exceptions from the shared effects call are discarded so the rest of the shot
                // still runs.
                try
                {
                    _initScript_globalVar.a_PucajnEfekti();
                }
                catch (System.Exception)
                {
                }


                //Efekat na plocici
                GameObject bulletSprite = GameObject.Find("BulletSprite");
                SpriteRenderer bulletRenderer = bulletSprite.GetComponent<SpriteRenderer>();
                bulletRenderer.enabled = false;

                // The shell sound and the recoil run as coroutines, so Pucaj finishes in the same
                // frame.
                StartCoroutine(Shells());

                StartCoroutine(WaitAnim());
                P += 1;

                // A static shell sprite appears for a moment; WaitCaure hides it after 0.01 s and
                // emits one shell particle in its place.
                DummyShell.GetComponent<SpriteRenderer>().enabled = true;

                Anim_as_panel.Play("as_panel_back");
                Anim_as_panel.Play("as_panel_fwd");
                StartCoroutine("WaitCaure");


                //Dugme se vraca nazad

                GameObject reloadButton_go = GameObject.Find("as_006_reloading_button");
                Animation Anim_as_rel_btn = reloadButton_go.GetComponent<Animation>();

                Anim_as_rel_btn.Play("as_reload_part_back");
                Anim_as_rel_btn.Play("as_reload_part_fwd");


                //Dodajemo bullets rel_gui::

                GameObject findBullets = GameObject.Find("assault_gui_bullets");
                assault_bullets assault_script = findBullets.GetComponent<assault_bullets>();

                // The round is taken last, after every effect for this shot has started.
                assault_script.dec_bulets_ar();

            }
            opalio_cekaj = false;
        }
    }


   IEnumerator WaitCaure()
   {
       yield return new WaitForSeconds(0.01f);

       DummyShell.GetComponent<SpriteRenderer>().enabled = false;
       ShellsAnim();  
   }

    void OnMouseUp(){

        // The bullet sprite hidden by Pucaj is shown again only if rounds remain.
        if (assault_bullets.Bullets_AR > 0)
        {
            GameObject bulletSprite = GameObject.Find("BulletSprite");
            SpriteRenderer bulletRenderer = bulletSprite.GetComponent<SpriteRenderer>();
            bulletRenderer.enabled = true;
        }

		// Clearing both latches lets the next press click or fire again.
		pressed = false;

        GameObject trigger_go = GameObject.Find("as_006_trigger");
        Animation Anim_as_trg = trigger_go.GetComponent<Animation>();
        Anim_as_trg.Play("as_trigger_pull_off");

        opalio_single_ne_pucaj_vise = false;

        if (as_lock.as_semi || as_lock.as_auto || as_lock.as_round)
        {
            Anim_as_trg.Play("as_trigger_pull_off");
       
        }


    }

    IEnumerator WaitAnim()
    {

         // Plays the recoil clip forward from its start at 1.6 speed. After 0.1 s it restarts from
         // the end at speed -1, so the clip runs backwards to its start.
         bta["as_recoil_sil_on_back"].normalizedTime = 0;
         bta["as_recoil_sil_on_back"].speed = 1.6f;

        bta.Play("as_recoil_sil_on_back");



        yield return new WaitForSeconds(0.1f);



        bta["as_recoil_sil_on_back"].normalizedTime = 1;
        bta["as_recoil_sil_on_back"].speed = -1f;
        
        
        bta.Play("as_recoil_sil_on_back");

    }


    IEnumerator Shells()
    {

        // The shell-fall sound follows the shot by 0.75 s, on the trigger's AudioSource.
        yield return new WaitForSeconds(0.75f);

        GameObject ar_go = GameObject.Find("as_006_trigger");
        AudioSource ars = ar_go.GetComponent<AudioSource>();
        ars.PlayOneShot(Shells_falls);


    }





}
