/*
 * Fires the sniper while the mouse is held over the trigger, at most once per fireRate seconds. On
 * the first frame of a press OnMouseOver plays the locked click when the bolt is uncocked, a shot
 * is already spent, the clip is out, no rounds are left or the bolt is open, then calls Pucaj,
 * which repeats the same conditions before firing. A shot sets awp_clicked and clears
 * awp_Once_Reloaded, so each round needs a bolt cycle in awp_reload before the next.
 */
using UnityEngine;
using System.Collections;
public class awp_trigger : MonoBehaviour {
    public AudioClip GunShot;
    public AudioClip Shells_falls;
    public AudioClip Locked;

    public static bool awp_clicked = false;
    private float nextFire;
    private bool opalio_cekaj = false;
    private bool opalio_single_ne_pucaj_vise = false;
    /// <summary>
    /// Static, so the press latch is shared by every instance and cleared only in OnMouseUp; the
    /// locked click plays once per press.
    /// </summary>
    static bool pressed = false;

    private GameObject hg_go;
    private Animation bta;
    public static int P;

    public float fireRate = 0.15f;

   void OnEnable() {
     awp_clicked = false;
     hg_go = GameObject.Find("MasterParent");
     bta = hg_go.GetComponent<Animation>();
    }
    void Start() {
      P = 0;
    }
   void OnMouseOver() {
        GameObject TriggerGO = GameObject.Find("awp_013_trigger");
        Animation tr = TriggerGO.GetComponent<Animation>();
        AudioSource hs = TriggerGO.GetComponent<AudioSource>();

        // With fireRate 0.15 and a hold starting at time 2.0, the next attempt is allowed after
        // 2.15.
        if (Input.GetButton("Fire1") && Time.time>nextFire) {
            nextFire = Time.time + fireRate;

            if (pressed == false) {
                pressed = true;

                if (awp_reload.awp_Once_Reloaded == false) {
                    tr.Play("awp_trigger_pull_up");
                    hs.PlayOneShot(Locked);
                }
                
                else if (awp_clicked == true) {
                    tr.Play("awp_trigger_pull_up");
                    hs.PlayOneShot(Locked);
                }
                
                else if (awp_clip_button.awp_clip == false) {
                    tr.Play("awp_trigger_pull_up");
                    hs.PlayOneShot(Locked);
                }

                else if (awp_bullets.Bullets_Awp == 0) {
                    tr.Play("awp_trigger_pull_up");
                    hs.PlayOneShot(Locked);
                }

                else if (awp_reload.reload_part_back == true) {
                    tr.Play("awp_trigger_pull_up");
                    hs.PlayOneShot(Locked);
                }
            }

            
            Pucaj();
        }
    }
    void Pucaj() {

        //Zatvaram zamku za podrhtavanja prilikom pucanja
        if (opalio_cekaj)
            return;
        opalio_cekaj = true;

        GameObject TriggerGO = GameObject.Find("awp_013_trigger");
        Animation tr = TriggerGO.GetComponent<Animation>();
       AudioSource hs = TriggerGO.GetComponent<AudioSource>();

       if (awp_reload.reload_part_back == false  && awp_clicked == false
           && awp_reload.awp_Once_Reloaded == true && awp_bullets.Bullets_Awp >= 1) {

        //-- Prikaz eff_pucaj
        transform.parent.Find("eff_pucaj").GetComponent<ParticleSystem>().Play();
             try {
             _initScript_globalVar.a_PucajnEfekti();
             } catch(System.Exception) {
             }
        //--Efekti------------------------------------

        awp_clicked = true;
        awp_reload.awp_Once_Reloaded = false;
        tr.Play("awp_trigger_pull_up");

        // When this shot uses the last round (count 1 before the decrement), the chambered-round
        // sprite is hidden.
        if(awp_bullets.Bullets_Awp==1) {
          GameObject bullet_rd_get = GameObject.Find("BulletSprite");
          SpriteRenderer reload_blt = bullet_rd_get.GetComponent<SpriteRenderer>();
          reload_blt.enabled = false;
        }
        StartCoroutine(WaitAnim());
        // P feeds the clip button's check, which resets it after max_bullets * 4 shots.
        P++;
        GameObject go_bul = GameObject.Find("awp_bullets");
        awp_bullets bulets = go_bul.GetComponent<awp_bullets>();
        bulets.dec_bulets_awp();
        hs.PlayOneShot(GunShot);
        }
        opalio_cekaj = false;
    }
    IEnumerator WaitAnim() {
     // Recoil plays forward at speed 4, then after 0.09 s the same clip is set to its end and run
     // backwards at 1.2 to return the rifle.
     bta["awp_recoil_back"].normalizedTime = 0.0f;
     bta["awp_recoil_back"].speed = 4f;
     bta.Play("awp_recoil_back");
     yield return new WaitForSeconds(0.09f);     
     bta["awp_recoil_back"].normalizedTime = 1.0f;
     bta["awp_recoil_back"].speed = -1.2f;
     bta.Play("awp_recoil_back");
    }
    void OnMouseUp() {
        pressed = false;
        GameObject TriggerGO = GameObject.Find("awp_013_trigger");
        Animation tr = TriggerGO.GetComponent<Animation>();
        tr.Play("awp_trigger_pull_off");
        // Clearing awp_reloaded only while the bolt is closed lets awp_reload's forward push still
        // run its full branch when the trigger is released with the bolt open.
        if (awp_reload.reload_part_back == false) {
            awp_reload.awp_reloaded = false;
            tr.Play("awp_trigger_pull_off");
        }
    }
}
