/*
 * Works the rifle's charging handle: a press pulls it back and a release sends it forward, each
 * with button and panel animations, a sound and a shakeRotate jolt. as_reloaded marks the handle
 * as held back and as_OnceReloaded marks a chambered round; both are static and shared with the
 * clip button and the trigger. The first pull only chambers a round. Later pulls with a round
 * chambered eject one: the round comes off assault_bullets, the BulletSprite blinks, a particle is
 * emitted and a falling sound plays. Release shows or hides the BulletSprite depending on how many
 * rounds are left.
 */
using UnityEngine;
using System.Collections;

public class as_reload_script : MonoBehaviour
{

    public static bool as_reloaded = false;
    public static bool as_OnceReloaded;
    public AudioClip Gun_Reload_Back;
    public AudioClip Gun_Reload_Fwd;
    public AudioClip Locked;
    public AudioClip Bull_Fall;
    GameObject MetakEff;

    void Start()
    {
        as_reloaded = false;
        as_OnceReloaded = false;
        // Cached once for MetakAnim, which emits one particle from it per ejection.
        MetakEff = GameObject.Find("Meci");
    }

    void OnMouseDown()
    {
        GameObject button_go = GameObject.Find("as_006_reloading_button");
        Animation anim = button_go.GetComponent<Animation>();
        AudioSource sound = button_go.GetComponent<AudioSource>();

        GameObject panel_go = GameObject.Find("as_006_panel");
        Animation panelAnim = panel_go.GetComponent<Animation>();


        shakeRotate.rotateFloat = 0.11f;
        shakeRotate.rotate = 1.6f;



        // Ejecting pull. This block sets as_reloaded, and the first-pull block below also requires
        // !as_reloaded, so at most one of the two runs per press.
        if (!as_reloaded && as_OnceReloaded)
        {
            as_reloaded = true;
            // This check comes before the decrement. With 1 round left, the chambered round is the
            // last one, so the sprite goes off. With 2 rounds, the count drops to 1 and a round
            // still shows.
            if (assault_bullets.Bullets_AR <= 1)
            {
                BulletOff();
            }
            else
            {
                BulletOn();
            }
            anim.Play("as_reload_part_back");
            panelAnim.Play("as_panel_back");
            sound.PlayOneShot(Gun_Reload_Back);
            // WaitCaure hides the sprite and emits the particle 0.06 s in, and Bullets_Fall plays
            // the falling sound 0.8 s in.
            StartCoroutine("WaitCaure");
            StartCoroutine(Bullets_Fall());

            GameObject go2 = GameObject.Find("assault_gui_bullets");
            assault_bullets bullets;
            bullets = go2.GetComponent<assault_bullets>();
            bullets.dec_bulets_ar();
        }


        if (!as_reloaded && !as_OnceReloaded)
        {
            {
                anim.Play("as_reload_part_back");
                panelAnim.Play("as_panel_back");
                sound.PlayOneShot(Gun_Reload_Back);
                as_reloaded = true;
                as_OnceReloaded = true;
            }
        }
    }

    void BulletOn()
    {
        GameObject.Find("BulletSprite").GetComponent<SpriteRenderer>().enabled = true;
    }

    void BulletOff()
    {
        GameObject.Find("BulletSprite").GetComponent<SpriteRenderer>().enabled = false;
    }

    void MetakAnim()
    {
        MetakEff.GetComponent<ParticleSystem>().Emit(1);
    }

    void OnMouseUp()
    {
        GameObject button_go = GameObject.Find("as_006_reloading_button");
        Animation anim = button_go.GetComponent<Animation>();
        AudioSource sound = button_go.GetComponent<AudioSource>();

        GameObject panel_go = GameObject.Find("as_006_panel");
        Animation panelAnim = panel_go.GetComponent<Animation>();

        shakeRotate.rotateFloat = 0.13f;
        shakeRotate.rotate = 0.0f;

        if (as_reloaded)
        {
            anim.Play("as_reload_part_fwd");
            panelAnim.Play("as_panel_fwd");
            sound.PlayOneShot(Gun_Reload_Fwd);
            as_reloaded = false;
            as_OnceReloaded = true;
        }
        // This check comes after the press's decrement, so it uses < 1: at 0 rounds there is
        // nothing left to show.
        if (as_OnceReloaded)
        {
            if (assault_bullets.Bullets_AR < 1)
            {
                BulletOff();
            }
            else
            {
                BulletOn();
            }
        }
    }

    /// <summary>
    /// Blinks the BulletSprite off for the ejection, then 0.1 s later shows it again only while a
    /// round is chambered and rounds remain. This reapplies the state the release may have set
    /// during the blink.
    /// </summary>
    IEnumerator WaitCaure()
    {
        yield return new WaitForSeconds(0.06f);
        BulletOff();
        MetakAnim();
        yield return new WaitForSeconds(0.1f);

        if (as_OnceReloaded)
        {
            if (assault_bullets.Bullets_AR < 1)
            {
                BulletOff();
            }
            else
            {
                BulletOn();
            }
        }
    }

    IEnumerator Bullets_Fall()
    {
        yield return new WaitForSeconds(0.8f);
        GameObject button_go = GameObject.Find("as_006_reloading_button");
        AudioSource sound = button_go.GetComponent<AudioSource>();
        sound.PlayOneShot(Bull_Fall);
    }
}
