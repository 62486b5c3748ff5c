/*
 * Fires the MP7 while the mouse is held over its trigger, at most once per fireRate seconds. On
 * the first frame of a press it plays the locked click if the weapon is unchambered, locked,
 * without a clip or empty, then fires through Pucaj: once per press in semi or round mode, and on
 * each allowed frame in auto mode. A shot plays effects, cycles the reload part, hides the
 * chambered-round sprite, flashes a shell sprite before a shell particle and takes one round.
 * Releasing the mouse re-arms single fire and restores the sprite if rounds remain.
 */
using UnityEngine;
using System.Collections;
public class mp_trigger : MonoBehaviour {
    public AudioClip GunShot;
    public AudioClip Shells_falls;
    public AudioClip Bullets_falls;
    public AudioClip Locked;

    private float nextFire;
    private GameObject hg_go;
    private Animation bta;
    public static int P;
    private int bFired;
    private GameObject CauraEff;
    private GameObject DummyShell;
    /// <summary>
    /// fireRate is public, so the scene can override this 2.1 s default; auto fire repeats no
    /// faster than it.
    /// </summary>
    public  float fireRate = 2.1f;

    private bool opalio_cekaj = false;
    private bool opalio_single_ne_pucaj_vise = false;
    public static bool mp_clicked = false;

    /// <summary>
    /// Static latch shared across instances, set on the first allowed frame of a press and cleared
    /// in OnMouseUp.
    /// </summary>
    static bool pressed = false;
    private GameObject teloObj;
    private AudioSource teloSnd;
    private GameObject mp_go3;
    private Animation reload_anim;

    void OnEnable() {
     mp_go3 = GameObject.Find("mp_012_reload_part");
     reload_anim = mp_go3.GetComponent<Animation>();
     teloObj = GameObject.Find("mp_012_empty");
     teloSnd = teloObj.GetComponent<AudioSource>();
     mp_clicked = false;
     hg_go = GameObject.Find("MasterParent");
     bta = hg_go.GetComponent<Animation>();
     CauraEff = GameObject.Find("Caure");
     DummyShell = GameObject.Find("CauraCev");
     DummyShell.GetComponent<SpriteRenderer>().enabled = false;
    }
    void Start() {
     P = 0;
     bFired = 0;
    }
    void ShellsAnim() {
     CauraEff.GetComponent<ParticleSystem>().Emit(1);
    }
    void OnMouseOver() {
        GameObject TriggerGO = GameObject.Find("mp_012_trigger");
        Animation tr = TriggerGO.GetComponent<Animation>();
        AudioSource hs = TriggerGO.GetComponent<AudioSource>();

        if (Input.GetButton("Fire1") && Time.time>nextFire) {
            nextFire = Time.time + fireRate;

            if (!pressed) {
                pressed = true;

                if(!mp_reload.mp_OnceReloaded) {
                    tr.Play("mp_trigger_pull_up");
                    hs.PlayOneShot(Locked);
                }
                
                else if(mp_lock.mp_locked) {
                    tr.Play("mp_trigger_pull_up");
                    hs.PlayOneShot(Locked);
                }
                
                else if(mp_clip_script.mp_clip == false) {
                    tr.Play("mp_trigger_pull_up");
                    hs.PlayOneShot(Locked);
                }

                else if(mp7_bullets.Bullets_MP7==0) {
                    tr.Play("mp_trigger_pull_up");
                    hs.PlayOneShot(Locked);
                }
                
            }

            // Checked first, so when semi or round is set the single-shot latch applies; the else
            // branch below is reached only with both off, leaving mp_auto as the flag that allows
            // repeat fire.
            if (mp_lock.mp_semi || mp_lock.mp_round) {
                if (!opalio_single_ne_pucaj_vise) {
                    opalio_single_ne_pucaj_vise = true;
                    Pucaj();
                }
            } else if (mp_lock.mp_auto || mp_lock.mp_round || mp_lock.mp_semi)
                Pucaj();
        }
    }
    void Pucaj() {

        //Zatvaram zamku za podrhtavanja prilikom pucanja
        if (opalio_cekaj)
            return;

        opalio_cekaj = true;

        GameObject TriggerGO = GameObject.Find("mp_012_trigger");
        Animation tr = TriggerGO.GetComponent<Animation>();
        AudioSource hs = TriggerGO.GetComponent<AudioSource>();
        GameObject ReloadGO = GameObject.Find("mp_012_reload_part_panel");
        Animation rl = ReloadGO.GetComponent<Animation>();

        // Pucaj checks the lock, chamber and count again itself, so the locked branches in
        // OnMouseOver only add the click and do not stop this call.
        if(!mp_lock.mp_locked && mp_reload.mp_OnceReloaded && mp7_bullets.Bullets_MP7>=1) {

        //-- Prikaz eff_pucaj
       transform.parent.Find("eff_pucaj").GetComponent<ParticleSystem>().Play();
            try {
            _initScript_globalVar.a_PucajnEfekti();
            } catch(System.Exception) {
            }
        //--Efekti------------------------------------


        tr.Play("mp_trigger_pull_up");
        teloSnd.Play();
        StartCoroutine(Shells());
        // The reload part is rewound and played forward at half speed; WaitAnim reverses it from
        // the end after 0.05 s, giving a short slide cycle.
        reload_anim["mp_reload_part_back"].normalizedTime = 0.0f;
        reload_anim["mp_reload_part_back"].speed = 0.5f;
        reload_anim.Play("mp_reload_part_back");
        GameObject bullet_rd_get = GameObject.Find("BulletSprite");
        SpriteRenderer reload_blt = bullet_rd_get.GetComponent<SpriteRenderer>();
        reload_blt.enabled = false;
        StartCoroutine(WaitAnim());
        P++;
        // The shell sprite is shown for 0.044 s, then WaitCaure hides it and emits one shell
        // particle from Caure.
        DummyShell.GetComponent<SpriteRenderer>().enabled = true;
        StartCoroutine("WaitCaure");
        GameObject go_bul = GameObject.Find("mp7_gui_bullets");
        mp7_bullets mp7bb = go_bul.GetComponent<mp7_bullets>();
        mp7bb.dec_bulets_mp7();
        }
        opalio_cekaj = false;
    }
    IEnumerator WaitAnim() {
     // Recoil starts from the beginning at 2.5x speed, and 0.05 s later switches to the forward
     // recoil clip.
     bta["mp7_recoil_back"].normalizedTime = 0.0f;
     bta["mp7_recoil_back"].speed = 2.5f;
     bta.Play("mp7_recoil_back");
     yield return new WaitForSeconds(0.05f);
     bta.Play("mp7_recoil_fwd");
     reload_anim["mp_reload_part_back"].normalizedTime = 1.0f;
     reload_anim["mp_reload_part_back"].speed = -0.52f;
     reload_anim.Play("mp_reload_part_back");
    }
    void OnMouseUp() {
        // The sprite hidden on each shot comes back on release only while rounds remain, so an
        // empty magazine keeps it hidden.
        if (mp7_bullets.Bullets_MP7>0) {
            GameObject bullet_rd_get = GameObject.Find("BulletSprite");
            SpriteRenderer reload_blt = bullet_rd_get.GetComponent<SpriteRenderer>();
            reload_blt.enabled = true;
        }
        pressed = false;
        GameObject TriggerGO = GameObject.Find("mp_012_trigger");
        Animation tr = TriggerGO.GetComponent<Animation>();
        tr.Play("mp_trigger_pull_off");
        opalio_single_ne_pucaj_vise = false;

      if(mp_lock.mp_semi || mp_lock.mp_auto || mp_lock.mp_round)
          tr.Play("mp_trigger_pull_off");
    }
    IEnumerator Shells() {
        yield return new WaitForSeconds(0.7f);
        GameObject hs_go = GameObject.Find("mp_012_trigger");
        AudioSource hs = hs_go.GetComponent<AudioSource>();
        hs.PlayOneShot(Shells_falls);
    }  
    IEnumerator WaitCaure() {
        yield return new WaitForSeconds(0.044f);
        DummyShell.GetComponent<SpriteRenderer>().enabled = false;
        ShellsAnim();
    }

}
