/*
 * Handles the trigger: while the cursor is over it and Fire1 is held, a shot is attempted at most
 * once per fireRate seconds, and only while the pDole flags of the panel, lock and clip scripts
 * are all false. A shot needs the safety off, the panel open, a round chambered and Bullets_M16 at
 * least 1. It then plays the flash, the sound, the recoil on MasterParent and the shell
 * coroutines, and calls dec_bulets_m. Otherwise the first attempt of each press plays a dry click.
 * Releasing the mouse re-arms that click and plays the trigger-release clip.
 */
using UnityEngine;
using System.Collections;

public class m16_trigger : MonoBehaviour {

    /// <summary>
    /// The earliest Time.time at which the next attempt may run; it starts at 0, so the first
    /// attempt is not delayed.
    /// </summary>
    private float nextFire;
    private bool opalio_cekaj;
    private bool opalio_single_ne_pucaj_vise;
	public float fireRate = 2.1f;
    public AudioClip GunShot;
    public AudioClip Shells_falls;
    public AudioClip Locked;
    public AudioClip rel_fwd;
    public static bool m16_clicked = false;
    /// <summary>
    /// Set on the first attempt of a press, so a held button gives one dry click rather than one
    /// per fireRate interval.
    /// </summary>
    static bool pressed;
	GameObject hg_go;
	Animation bta;
    public static int P;
    /// <summary>
    /// Shots since the last smoke puff, used by the smoke check after each shot.
    /// </summary>
    int bFired;
    GameObject CauraEff;
    GameObject DummyShell;

    void OnEnable()
	{
        m16_clicked = false;
        opalio_cekaj =false;      
        pressed = false;

        hg_go=GameObject.Find("MasterParent");
		bta=hg_go.GetComponent<Animation>();
        CauraEff = GameObject.Find("Caure");
        DummyShell = GameObject.Find("CauraCev");
        SpriteRenderer ss = DummyShell.GetComponent<SpriteRenderer>();
        ss.enabled = false;
    }
	
	void Start () 
	{
        P = 0;
        bFired = 0;
	}

    void ShellsAnim()
    {
        CauraEff.GetComponent<ParticleSystem>().Emit(1);
    }
	void  OnMouseOver()
	{
        GameObject m16_go = GameObject.Find("m16_016_trigger");
        Animation m16_anim = m16_go.GetComponent<Animation>();
        AudioSource m16_sr1 = m16_go.GetComponent<AudioSource>();

        if (m16_panel_up_down_open_close.pDole == false 
			&& m16_lock.pDole == false 
			&& m16_clip_script.pDole == false 
			&& Input.GetButton ("Fire1") 
			&& Time.time > nextFire)
		{
			// Example: with fireRate 2.1 and Fire1 held from Time.time 10, attempts run at 10,
			// then after 12.1, and so on, for as long as the button is held.
			nextFire = Time.time + fireRate;			
			
			if (pressed ==false)
			{
				pressed =true;
				// Only the first failing check plays the click, in this order: not chambered,
				// safety on, no clip, no rounds, panel closed.
				if(m16_reload_script.m16_OnceReloaded == false)
				{
					m16_anim.Play("m16_trigger_pull_up");
                    m16_sr1.PlayOneShot(Locked);
                }
				else if(m16_lock.m16_locked == true)
				{
					m16_anim.Play("m16_trigger_pull_up");
                    m16_sr1.PlayOneShot(Locked);
                }
				else if(m16_clip_script.m16_clip == false)
				{
					m16_anim.Play("m16_trigger_pull_up");
                    m16_sr1.PlayOneShot(Locked);
                }
				else if (m16_bullets.Bullets_M16 == 0)
				{
					m16_anim.Play("m16_trigger_pull_up");
                    m16_sr1.PlayOneShot(Locked);
                }
				else if (m16_panel_up_down_open_close.m16_panel_opened == false)
				{
					m16_anim.Play("m16_trigger_pull_up");
                    m16_sr1.PlayOneShot(Locked);
                }
			}
			
			// Start and the lock script keep one of these true, so Pucaj is reached on every
			// attempt, and it checks the firing conditions itself.
			if (m16_lock.m16_fire || m16_lock.m16_locked)
			{
				  Pucaj();
			}
		}
	}

	void  Pucaj()
    {
        if (opalio_cekaj)
        {
            return;
        }
        else
        {
            opalio_cekaj = true;

            GameObject m16_go = GameObject.Find("m16_016_trigger");
            Animation m16_anim = m16_go.GetComponent<Animation>();
            AudioSource m16_sr1 = m16_go.GetComponent<AudioSource>();
            GameObject m16_go2 = GameObject.Find("m16_016_reload_part");
            Animation m16_anim2 = m16_go2.GetComponent<Animation>();


            m16_anim.Play("m16_trigger_pull_up");

            // If this check fails, only the trigger clip above plays; m16_clip_script.m16_clip is
            // not part of this check.
            if (m16_lock.m16_locked == false && m16_panel_up_down_open_close.m16_panel_opened == true && m16_reload_script.m16_OnceReloaded == true && m16_bullets.Bullets_M16 >= 1)
            {
                //Pucam

                transform.parent.Find("eff_pucaj").GetComponent<ParticleSystem>().Play();
                try
                {
                    // Any exception from this call is swallowed, so the rest of the shot still
                    // runs.
                    _initScript_globalVar.a_PucajnEfekti();
                }
                catch (System.Exception)
                {
                }
                
                m16_anim.Play("m16_trigger_pull_up");
                m16_sr1.PlayOneShot(GunShot);
                StartCoroutine(Shells());
                m16_anim2.Play("m16_reload_panel_back");
                m16_anim2.Play("m16_reload_panel_fwd");

                GameObject bullSp = GameObject.Find("BulletSprite");
                SpriteRenderer bulletSd = bullSp.GetComponent<SpriteRenderer>();
                // Hidden for the shot; OnMouseUp shows it again if any rounds remain.
                bulletSd.enabled = false;
                StartCoroutine(WaitAnim());
                P++;
                bFired++;
                
                //prikaz dummy sprajta za cauru
                SpriteRenderer dummySpr = DummyShell.GetComponent<SpriteRenderer>();
                dummySpr.enabled = true;
                

                // Example: after 25 shots since the last puff, firing with Bullets_M16 at 1 plays
                // SmokeF and restarts the count; with more rounds counted nothing plays and bFired
                // keeps growing.
                if (m16_bullets.Bullets_M16 == 1 && bFired > 24)
                {
                    transform.parent.Find("SmokeF").GetComponent<ParticleSystem>().Play();
                    bFired = 0;
                }
                //caure padaju
                StartCoroutine("WaitCaure");

                //uklaanje metaka u drugom gui
                GameObject m16_go3 = GameObject.Find("m16_gui_bullets");
                m16_bullets m16_bullet = m16_go3.GetComponent<m16_bullets>();
                m16_bullet.dec_bulets_m();
                
            }
            opalio_cekaj = false;
        }	
		}

    IEnumerator WaitAnim()
    {
        // Rewound and run at 1.8x, so the back motion restarts on every shot; after 0.09 s the
        // forward clip replaces it.
        bta["m16_recoil_back"].normalizedTime = 0;
        bta["m16_recoil_back"].speed = 1.8f;
        bta.Play("m16_recoil_back");
        yield return new WaitForSeconds(0.09f);
        bta.Play("m16_recoil_fwd");
    }

    /// <summary>
    /// After 0.01 s the dummy shell sprite is replaced by one particle emitted from Caure, and 0.03
    /// s later rel_fwd plays on the trigger's audio source.
    /// </summary>
    IEnumerator WaitCaure()
    {
        yield return new WaitForSeconds(0.01f);
        SpriteRenderer dummySpr = DummyShell.GetComponent<SpriteRenderer>();
        dummySpr.enabled = false;
        ShellsAnim();
        yield return new WaitForSeconds(0.03f);
        GameObject m16_go1 = GameObject.Find("m16_016_trigger");
        AudioSource sr2 = m16_go1.GetComponent<AudioSource>();
        sr2.PlayOneShot(rel_fwd);
    }

	void  OnMouseUp () 
	{
        if (m16_bullets.Bullets_M16 >0)
        {
            GameObject bullSp = GameObject.Find("BulletSprite");
            SpriteRenderer bulletSd = bullSp.GetComponent<SpriteRenderer>();
            bulletSd.enabled = true;

        }
        // Clearing pressed lets the next press play its dry click again.
        pressed = false;
        opalio_single_ne_pucaj_vise = false;
        

        // Each true condition requests the same pull_off clip. With the selector on fire it always
        // plays; on safe it plays only if one of the later flags allows it.
        if (m16_lock.m16_fire || m16_lock.m16_locked)
        {
            if (m16_lock.m16_fire)
            {
                GameObject m16_go = GameObject.Find("m16_016_trigger");
                Animation m16_anim = m16_go.GetComponent<Animation>();
                m16_anim.Play("m16_trigger_pull_off");
            }
            if (m16_lock.m16_locked == false)
            {
                GameObject m16_go = GameObject.Find("m16_016_trigger");
                Animation m16_anim = m16_go.GetComponent<Animation>();
                m16_anim.Play("m16_trigger_pull_off");
            }
            if (m16_clip_script.m16_clip == true)
            {
                GameObject m16_go = GameObject.Find("m16_016_trigger");
                Animation m16_anim = m16_go.GetComponent<Animation>();
                m16_anim.Play("m16_trigger_pull_off");
            }
            if (m16_clicked == false)
            {
                GameObject m16_go = GameObject.Find("m16_016_trigger");
                Animation m16_anim = m16_go.GetComponent<Animation>();
                m16_anim.Play("m16_trigger_pull_off");
            }
            if (m16_reload_script.m16_reloaded == true)
            {
                GameObject m16_go = GameObject.Find("m16_016_trigger");
                Animation m16_anim = m16_go.GetComponent<Animation>();
                m16_anim.Play("m16_trigger_pull_off");
            }
            if (m16_panel_up_down_open_close.m16_panel_opened == true)
            {
                GameObject m16_go = GameObject.Find("m16_016_trigger");
                Animation m16_anim = m16_go.GetComponent<Animation>();
                m16_anim.Play("m16_trigger_pull_off");
            }
        }
		}

    IEnumerator Shells()
    {
        // Plays 0.8 s after the shot, separately from the shell particle that WaitCaure emits.
        yield return new WaitForSeconds(0.8f);
        GameObject m16_go1 = GameObject.Find("m16_016_trigger");
        AudioSource sr7 = m16_go1.GetComponent<AudioSource>();
        sr7.PlayOneShot(Shells_falls);
    }

}
