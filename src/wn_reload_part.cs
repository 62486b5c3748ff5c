/*
 * Runs the Winchester lever: each click toggles the reload part between pulled back and pushed
 * forward, playing three part animations and a sound. Pulling back ejects what is in the chamber,
 * either a spent shell after a shot or a live round, which costs a round in winchester_bullets. It
 * also cocks the back trigger. Pushing forward chambers a round by setting wn_OnceReloaded and
 * clears wn_trigger.wn_clicked so the trigger can fire again. It then shows or hides the
 * BulletSprite according to the remaining count. The static flags here and in wn_trigger are state
 * that both scripts read and write.
 */
using UnityEngine;
using System.Collections;

public class wn_reload_part : MonoBehaviour
{
    public static bool wn_reloaded = false;
    public static bool wn_OnceReloaded;
    public static bool shell_ejected_wn;
    /// <summary>
    /// True while the lever is back; wn_trigger will not fire until it returns to false.
    /// </summary>
    public static bool reload_part_back;  //false    
    public AudioClip Gun_Reload_Back;
    public AudioClip Gun_Reload_Fwd;
    public AudioClip Shells_falls;
    public AudioClip Bullet_falls;

    GameObject wn_go4;
    AudioSource reloadSound;

    GameObject CauraEff;
    GameObject MetakEff;

    void Start()
    {

        wn_go4 = GameObject.Find("wn_015_reload_part_main");
        reloadSound = wn_go4.GetComponent<AudioSource>();

        wn_reloaded = false;
        wn_OnceReloaded = false;
        shell_ejected_wn = false;
        reload_part_back = false;
        MetakEff = GameObject.Find("Meci");
        // The particle objects are found once by name; MetakAnim and ShellsAnim each emit a single
        // particle from them.
        CauraEff = GameObject.Find("Caure");

    }
    void OnMouseDown()
    {
        GameObject go = GameObject.Find("wn_015_reload_part_1");
        Animation ann = go.GetComponent<Animation>();

        GameObject go2 = GameObject.Find("wn_015_reload_part_2");
        Animation ann2 = go2.GetComponent<Animation>();

        GameObject rel = GameObject.Find("wn_015_reload_part_main");
        Animation reloadpart = rel.GetComponent<Animation>();

        GameObject bto_go = GameObject.Find("wn_015_back_trigger");
        Animation bto_an = bto_go.GetComponent<Animation>();

        if (reload_part_back == false)
        {
            shakeRotate.rotateFloat = 0.20f;
            shakeRotate.rotate = 2.0f;
            reloadpart.Play("wn_reload_part_main_back");
            ann.Play("wn_reload_part_1_back");
            ann2.Play("wn_reload_part_2_down");
            reloadSound.PlayOneShot(Gun_Reload_Back);
            wn_reloaded = true;
            reload_part_back = true;

            // With one round or none left, pulling back a chambered round hides the BulletSprite.
            if (winchester_bullets.Bullets_Win <= 1)
            {
                if (wn_OnceReloaded == true)
                    BulletOff();
                else
                {
                    if (winchester_bullets.Bullets_Win >= 1)
                    {
                        if (wn_OnceReloaded == true)
                            BulletOn();
                    }
                }
            }

            // wn_trigger sets shooted when the trigger is released with a round chambered; if
            // rounds remain, the sprite is shown again here.
            if (wn_trigger.shooted == true)
            {
                if (winchester_bullets.Bullets_Win >= 1)
                    BulletOn();
            }


            // The back trigger is cocked only while wn_b_trigger is false, and this branch then
            // sets it true.
            if (wn_back_trigger.wn_b_trigger == false)
            {
                bto_an.Play("wn_back_trigger_pull_up");
                wn_back_trigger.wn_b_trigger = true;
            }


            // After a shot (wn_clicked is set) the chamber holds a spent shell. Its casing
            // particle appears after 0.07 s and its fall sound plays after 1.1 s.
            if ((wn_trigger.wn_clicked == true) && (wn_OnceReloaded == false))
            {
                StartCoroutine("WaitCaure");
                StartCoroutine(Shells());
                reloadpart.Play("wn_reload_part_main_back");
                ann.Play("wn_reload_part_1_back");
                ann2.Play("wn_reload_part_2_down");

            }

            // A chambered round that was not fired is thrown out live, so the count drops by one
            // here; after a shot, the trigger has already taken the round off. The bullet particle
            // follows after 0.07 s and its fall sound after 0.8 s.
            if ((wn_OnceReloaded == true) && (winchester_bullets.Bullets_Win >= 1))    //opalio  - jer tada ima metak vec u komori 
            {
                if (wn_trigger.wn_clicked == false)
                {
                    GameObject gui_go = GameObject.Find("winch_gui_bullets");
                    winchester_bullets winchester = gui_go.GetComponent<winchester_bullets>();
                    winchester.dec_bulets_win();
                }

                StartCoroutine("WaitMeci");
                StartCoroutine(Bullets());
                Debug.Log("Meci");
                reloadpart.Play("wn_reload_part_main_back");
                ann.Play("wn_reload_part_1_back");
                ann2.Play("wn_reload_part_2_down");
                reload_part_back = true;
            }

            if ((wn_OnceReloaded == false) && (wn_trigger.wn_clicked == false) && (wn_reloaded == false) && (winchester_bullets.Bullets_Win >= 1))
            {  
                wn_reloaded = true;
                reload_part_back = true;
                reloadpart.Play("wn_reload_part_main_back");
                ann.Play("wn_reload_part_1_back");
                ann2.Play("wn_reload_part_2_down");
                reloadSound.PlayOneShot(Gun_Reload_Back);

            }

            // wn_trigger.P counts shots. When it reaches four magazines' worth (max_bullets * 4),
            // SarzerReklama is sent to _init and the count restarts.
            if (wn_trigger.P >= winchester_bullets.max_bullets * 4)
            {
                GameObject.Find("_init").SendMessage("SarzerReklama");
                wn_trigger.P = 0;

            }
        }

        else if (reload_part_back == true)
        {
            shakeRotate.rotateFloat = 0.14f;
            shakeRotate.rotate = 0f;
            // Pushing forward ends the shot cycle: shooted and wn_clicked are cleared and
            // wn_OnceReloaded is set, so wn_trigger fires on the next press if a round remains.
            wn_trigger.shooted = false;
            // With 0 rounds the chamber sprite is hidden; with any rounds left it is shown.
            if (winchester_bullets.Bullets_Win < 1)
                BulletOff();
            else
                BulletOn();
            reload_part_back = false;
            wn_reloaded = false;
            wn_OnceReloaded = true;
            wn_trigger.wn_clicked = false;
            reloadpart.Play("wn_reload_part_main_fwd");
            ann.Play("wn_reload_part_1_fwd");
            ann2.Play("wn_reload_part_2_up");
            reloadSound.PlayOneShot(Gun_Reload_Fwd);

            if ((wn_reloaded == true) && (winchester_bullets.Bullets_Win >= 1))
            {
                wn_trigger.wn_clicked = false;
                reload_part_back = false;
                reloadpart.Play("wn_reload_part_main_fwd");
                reloadSound.PlayOneShot(Gun_Reload_Fwd);
                ann.Play("wn_reload_part_1_fwd");
                ann2.Play("wn_reload_part_2_up");

            }

            if ((wn_OnceReloaded == false))
            {
                wn_trigger.wn_clicked = false;
                reload_part_back = false;
                wn_OnceReloaded = true;
                reloadpart.Play("wn_reload_part_main_fwd");
                reloadSound.PlayOneShot(Gun_Reload_Fwd);
                ann.Play("wn_reload_part_1_fwd");
                ann2.Play("wn_reload_part_2_up");

            }

        }
    }


    void BulletOn()
    {
        GameObject bullet;
        bullet = GameObject.Find("BulletSprite");
        bullet.GetComponent<SpriteRenderer>().enabled = true;

    }

    void BulletOff()
    {

        GameObject bullet;
        bullet = GameObject.Find("BulletSprite");
        bullet.GetComponent<SpriteRenderer>().enabled = false;
    }

    void MetakAnim()
    {
        MetakEff.GetComponent<ParticleSystem>().Emit(1);
    }

    void ShellsAnim()
    {
        CauraEff.GetComponent<ParticleSystem>().Emit(1);
        // SniperC is looked up by name among the parent's children at each ejection, and its
        // particle system is played in full instead of emitting one particle.
        GameObject sniperC_go = transform.parent.Find("SniperC").gameObject;
        ParticleSystem pr = sniperC_go.GetComponent<ParticleSystem>();
        pr.Play();

    }

    /// <summary>
    /// Each ejection particle is emitted 0.07 s after the lever click.
    /// </summary>
    IEnumerator WaitCaure()
    {
        yield return new WaitForSeconds(0.07f);
        ShellsAnim();
    }
    IEnumerator WaitMeci()
    {
        yield return new WaitForSeconds(0.07f);
        MetakAnim();
    }

    IEnumerator Shells()
    {
        yield return new WaitForSeconds(1.1f);
        reloadSound.PlayOneShot(Shells_falls);

    }

    IEnumerator Bullets()
    {
        yield return new WaitForSeconds(0.8f);
        reloadSound.PlayOneShot(Bullet_falls);

    }
}
