/*
 * Fires the glock while the mouse is over its trigger and Fire1 is held, at most once every
 * fireRate seconds, using the gl_ flags. OnMouseOver plays the trigger animation and a Locked
 * click when firing can't happen, then calls Pucaj. Pucaj fires only when gl_click is clear,
 * gl_reload_script.gl_OnceReloaded is set and glock_bullets.Bullets_Gl is at least 1. A shot plays
 * effects and sounds, adds to P, cycles the slide, lowers the count and starts the recoil and
 * shell coroutines. OnMouseUp clears gl_click and pressed so the next press can fire.
 */
using UnityEngine;
using System.Collections;

public class gl_triggerscript : MonoBehaviour
{
    

    public AudioClip GUN_FIRE;
    public AudioClip Shells_falls;
    public AudioClip Locked;
    
    public AudioClip rel_fwd;
	private float nextFire;
	public float fireRate = 0.15f;
    /// <summary>
    /// Set when Pucaj starts and cleared before it returns after the firing block. A call that
    /// finds it set returns at once.
    /// </summary>
    private bool opalio_cekaj = false;
    private bool opalio_single_ne_pucaj_vise = false;
    private GameObject hg_go;
    private Animation bta;

	/// <summary>
	/// Static, so all instances share it. It is set on the first handled frame of a press and
	/// cleared on release, so the Locked checks run once per press.
	/// </summary>
	private static bool pressed;

    public static bool gl_click = false;
    private AudioSource AudioPitch;

    public static int P = 0;
    private GameObject CauraEff;
    

    /// <summary>
    /// Raises the pitch of this object's AudioSource to 1.2, which affects every clip played
    /// through that source.
    /// </summary>
    void Start()
    {

        gl_triggerscript.P = 0;

        AudioPitch = GetComponent<AudioSource>();
        AudioPitch.pitch = 1.2f;
    }

    void OnEnable()
    {
        gl_triggerscript.gl_click = false;
        CauraEff = GameObject.Find("Caure");
        hg_go = GameObject.Find("MasterParent");
        bta = hg_go.GetComponent<Animation>();
    }

    
    void OnMouseOver()
    {
 
        
        
        GameObject trigger_go = GameObject.Find("gl_003_trigger");
        AudioSource sounds = trigger_go.GetComponent<AudioSource>();
        Animation anim = trigger_go.GetComponent<Animation>();

        // Example: with fireRate 0.15, a hold handled at Time.time 5.00 is next handled on the
        // first frame after 5.15.
        if (Input.GetButton("Fire1") && Time.time > nextFire)
        {
            nextFire = Time.time + fireRate;
     
            if (!(pressed))
            {
               
                pressed = true;
                anim.Play("gl_trigger_back");
                // At most one Locked sound plays per press, for the first check that fails: no
                // chambered round, magazine out, or an empty count.
                if (!(gl_reload_script.gl_OnceReloaded))
                {
                    sounds.PlayOneShot(Locked);
                }
                else if (!(gl_clip_button_script.ClickGl))
                {
                    sounds.PlayOneShot(Locked);
                }
                else if (glock_bullets.Bullets_Gl == 0)
                {
                    sounds.PlayOneShot(Locked);
                }
            }

            // No lock flag is checked here. With _unlimitAmmo set, the magazine must be in.
            if (!main_init._unlimitAmmo) {Pucaj();}
            else {if (main_init._unlimitAmmo && gl_clip_button_script.ClickGl) {Pucaj();}}
            
        }


    }
    void Pucaj() {

        if (opalio_cekaj)
        {
            return;
        }
        opalio_cekaj = true;


        GameObject trigger_go = GameObject.Find("gl_003_trigger");
        AudioSource sounds = trigger_go.GetComponent<AudioSource>();
        Animation anim = trigger_go.GetComponent<Animation>();
        GameObject reload_go = GameObject.FindGameObjectWithTag("reload_part_gl");
        Animation reload = reload_go.GetComponent<Animation>();

        
        anim.Play("gl_trigger_back");
        
        // gl_click is set by a shot and cleared only in OnMouseUp, so holding Fire1 gives one shot
        // per press.
        if (!(gl_triggerscript.gl_click) && gl_reload_script.gl_OnceReloaded && glock_bullets.Bullets_Gl>=1)
        {
            
            transform.parent.Find("eff_pucaj").GetComponent<ParticleSystem>().Play();
            // Any exception from a_PucajnEfekti is discarded, so the rest of the shot still runs.
            try
            {
                _initScript_globalVar.a_PucajnEfekti();
            }
            catch (System.Exception e) { }
            
            gl_click = true;
            anim.Play("gl_trigger_back");
            sounds.PlayOneShot(GUN_FIRE);
            StartCoroutine(Shells());
           
            P++;
           
            GameObject.Find("BulletSprite").GetComponent<SpriteRenderer>().enabled = false;
            StartCoroutine("WaitCaure");

            

            // The slide plays back from its start at normal speed. If the count, read before
            // dec_bulets_gl, is 1, it restarts at four times speed and gl_reload marks it as held
            // open.
            reload["gl_reload_back"].normalizedTime = 0.0f;
            reload["gl_reload_back"].speed = 1.0f;
            reload.CrossFade("gl_reload_back");
            if (glock_bullets.Bullets_Gl == 1)
            {
                   
                    reload["gl_reload_back"].normalizedTime = 0.0f;
                    reload["gl_reload_back"].speed = 4f;
                    reload.CrossFade("gl_reload_back");
                    gl_reload_script.gl_reload = true;
            }
          
            GameObject itemGO = GameObject.Find("glock_gui_bullets");
            glock_bullets bullets_gl = itemGO.GetComponent<glock_bullets>();
            bullets_gl.dec_bulets_gl();
            StartCoroutine(WaitAnim());
        }
        opalio_cekaj = false;

    }
  

	    /// <summary>
	    /// Plays gl_recoil_back at speed 2.2 from its start, then after 0.1 s switches to
	    /// gl_recoil_fwd.
	    /// </summary>
	    IEnumerator WaitAnim(){
         
       bta["gl_recoil_back"].normalizedTime = 0.0f;
       bta["gl_recoil_back"].speed = 2.2f;
       bta.Play("gl_recoil_back");
       yield return new WaitForSeconds(0.1f);
       bta.Play("gl_recoil_fwd");
        }
    
	    void ShellsAnim(){
        CauraEff.GetComponent<ParticleSystem>().Emit(1);
    }

	    /// <summary>
	    /// This first resumes after dec_bulets_gl in Pucaj, so it reads the count after the shot.
	    /// After 0.03 s it emits a shell, and it sends the slide forward by reversing the back clip
	    /// only while rounds remain.
	    /// </summary>
	    IEnumerator WaitCaure(){
       yield return new WaitForSeconds(0.03f);
       ShellsAnim();

       GameObject reload_go = GameObject.FindGameObjectWithTag("reload_part_gl");
        Animation sr = reload_go.GetComponent<Animation>();
        if (glock_bullets.Bullets_Gl>0)
        {
        
        sr["gl_reload_back"].normalizedTime = 1.0f;
        sr["gl_reload_back"].speed = -1.0f;
        sr.CrossFade("gl_reload_back");
        }
        
            // After a further 0.1 s, plays rel_fwd only while rounds remain.
            yield return new WaitForSeconds(0.1f);
        if (glock_bullets.Bullets_Gl>0) {


            GameObject trigger_go = GameObject.Find("gl_003_trigger");
        AudioSource sounds = trigger_go.GetComponent<AudioSource>();
        sounds.PlayOneShot(rel_fwd);
        }
    }

	    /// <summary>
	    /// When rounds remain and one is chambered, releasing shows the chambered-round sprite,
	    /// then plays the trigger forward.
	    /// </summary>
	    void OnMouseUp()
        {
            if (glock_bullets.Bullets_Gl > 0 && gl_reload_script.gl_OnceReloaded) { GameObject.Find("BulletSprite").GetComponent<SpriteRenderer>().enabled = true; }
            pressed = false;
            GameObject trigger_go = GameObject.Find("gl_003_trigger");
            Animation anim = trigger_go.GetComponent<Animation>();
     
            anim.Play("gl_trigger_fwd");
            
            if (gl_click)
            {
                
                gl_click = false;
                anim.Play("gl_trigger_fwd");
            }
          

        }

    /// <summary>
    /// After 0.9 s, plays Shells_falls on the trigger's AudioSource.
    /// </summary>
    IEnumerator Shells()
    {
        yield return new WaitForSeconds(0.9f);
        GameObject trigger_go = GameObject.Find("gl_003_trigger");
        AudioSource sounds = trigger_go.GetComponent<AudioSource>();
        sounds.PlayOneShot(Shells_falls);
    }
	

}
