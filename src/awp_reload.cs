/*
 * Drives the sniper bolt as a two-state toggle: the first click pulls it back and the second
 * pushes it forward. Pulling back ejects a spent shell if the trigger has fired, or ejects an
 * unfired chambered round and takes it off the shared count, with timed particle bursts and drop
 * sounds. Pushing forward marks a round as chambered and shows or hides the chambered-round sprite
 * by the remaining count. The static flags here are read by the trigger and clip scripts to decide
 * whether a shot or a kept round is allowed.
 */
using UnityEngine;
using System.Collections;

public class awp_reload : MonoBehaviour {
    public static bool awp_Once_Reloaded;
    public static bool reload_part_back;
    public static bool awp_reloaded = false;
    //---Zvuk
    public AudioClip Gun_Reload_Back;
    public AudioClip Gun_Reload_Fwd;
    public AudioClip Shell;
    public AudioClip Bullet;
    //--Metci, Caure
    private GameObject CauraEff;
    private GameObject MetakEff;

    private GameObject DummyBullet;
    private GameObject DummyShell;

    void Start() {
        awp_reloaded = false;
        reload_part_back = false;

        //Efecti prilikom izbacivanja caura i metaka
        MetakEff = GameObject.Find("Meci");
        CauraEff = GameObject.Find("Caure");
    }

    void OnMouseDown() {
        GameObject reload = GameObject.Find("awp_013_reload_part");
        Animation rl = reload.GetComponent<Animation>();
        AudioSource sr = reload.GetComponent<AudioSource>();

        if (reload_part_back == false) {
            shakeRotate.rotateFloat = 0.2f;
            shakeRotate.rotate = 1.1f;
            rl.Play("awp_reload_part_back");
            sr.PlayOneShot(Gun_Reload_Back);
            awp_reloaded = true;
            reload_part_back = true;

            // With one or no rounds left, opening a chambered bolt hides the round sprite.
            if(awp_bullets.Bullets_Awp <= 1) {
                if(awp_Once_Reloaded == true) { BulletOff(); }
            }
            
            // An unfired chambered round is ejected: the count drops by one (unless unlimited ammo
            // is on) and its particle and drop sound are scheduled. This is read before
            // awp_clicked is handled below, so after a shot, when awp_Once_Reloaded is already
            // false, this branch is skipped.
            if(awp_Once_Reloaded == true && awp_bullets.Bullets_Awp >= 1) {
                GameObject go_bul = GameObject.Find("awp_bullets");
                awp_bullets bulets = go_bul.GetComponent<awp_bullets>();
                bulets.dec_bulets_awp();
                rl.Play("awp_reload_part_back");
                StartCoroutine("Wait_Bullets");
                StartCoroutine(Bullet_Falls());
                reload_part_back = true;
            }
            if(awp_trigger.awp_clicked == true) {
                StartCoroutine("Wait");
                StartCoroutine(Shell_Falls());
                awp_trigger.awp_clicked = false;
                // Setting awp_Once_Reloaded here, after the ejection check above, keeps the same
                // click from also ejecting a live round.
                awp_Once_Reloaded = true;
                reload_part_back = true;
            }
        } else if(reload_part_back == true) {
            shakeRotate.rotateFloat = 0.14f;
            shakeRotate.rotate = 0.0f;
            //----
            if(awp_reloaded == true) {
                reload_part_back = false;
                awp_reloaded = false;
                awp_Once_Reloaded = true;
                rl.Play("awp_reload_part_fwd");
                sr.PlayOneShot(Gun_Reload_Fwd);
                awp_trigger.awp_clicked = false;
                if(awp_bullets.Bullets_Awp<1) {
                    BulletOff();
                } else
                    BulletOn();
            }

            // Reached only when awp_reloaded was false, since the branch above sets
            // awp_Once_Reloaded true; it closes the bolt without touching the sprite.
            if(awp_Once_Reloaded == false) {
                awp_trigger.awp_clicked = false;
                rl.Play("awp_reload_part_fwd");
                sr.PlayOneShot(Gun_Reload_Fwd);
                reload_part_back = false;
                awp_Once_Reloaded = true;
            }
        }
    }

    void BulletOn() {
        GameObject bullet_rd_get = GameObject.Find("BulletSprite");
        SpriteRenderer reload_blt = bullet_rd_get.GetComponent<SpriteRenderer>();
        reload_blt.enabled = true;
    }

    void BulletOff() {
        GameObject bullet_rd_get = GameObject.Find("BulletSprite");
        SpriteRenderer reload_blt = bullet_rd_get.GetComponent<SpriteRenderer>();
        reload_blt.enabled = false;
    }

    IEnumerator Wait_Bullets() {
        yield return new WaitForSeconds(0.4f);
        MetakAnim();
    }

    //Caure
    IEnumerator Wait() {
        yield return new WaitForSeconds(0.4f);
        ShellsAnim();

    }
    IEnumerator Shell_Falls() {
        yield return new WaitForSeconds(1.2f);
        GameObject reload_be2 = GameObject.Find("awp_013_reload_part");
        AudioSource sr = reload_be2.GetComponent<AudioSource>();
        sr.PlayOneShot(Shell);
    }
    IEnumerator Bullet_Falls() {
        yield return new WaitForSeconds(0.9f);
        GameObject reload_be2 = GameObject.Find("awp_013_reload_part");
        AudioSource sr = reload_be2.GetComponent<AudioSource>();
        sr.PlayOneShot(Bullet);
    }

    void MetakAnim() {
        MetakEff.GetComponent<ParticleSystem>().Emit(1);
    }

    void ShellsAnim() {
        CauraEff.GetComponent<ParticleSystem>().Emit(1);
        transform.parent.Find("SniperC").GetComponent<ParticleSystem>().Play();
    }
}
