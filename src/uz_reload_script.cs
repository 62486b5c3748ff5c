/*
 * Works the uzi's charging handle: a press pulls it back and a release sends it forward, with
 * animation, sound and a shakeRotate jolt. uz_reloaded marks the handle as back and
 * uz_OnceReloaded marks a chambered round; both are static and read by the trigger and
 * uzi_bullets. With a round chambered, a pull ejects one from the count. Without one, a pull with
 * the magazine in chambers a round, or a release does so if rounds remain.
 */
using UnityEngine;
using System.Collections;

public class uz_reload_script : MonoBehaviour
{

    public static bool uz_reloaded = false;
    public static bool uz_OnceReloaded;
    public AudioClip Gun_Reload_Back;
    public AudioClip Gun_Reload_Fwd;
    public AudioClip Locked;
    public AudioClip Bull_Fall;
    GameObject MetakEff;

    void Start()
    {
        uz_reloaded = false;
        uz_OnceReloaded = false;
        MetakEff = GameObject.Find("Meci");
    }

    void OnMouseDown()
    {
        shakeRotate.rotateFloat = 0.11f;
        shakeRotate.rotate = 2f;

        GameObject sq_go = GameObject.Find("uz_005_reloading_button");
        Animation sq4 = sq_go.GetComponent<Animation>();
        AudioSource sa4 = sq_go.GetComponent<AudioSource>();
        // A press while the handle is already back does nothing.
        if (!uz_reloaded)
        {
            sq4.Play("uz_reload_part_back");
            sa4.PlayOneShot(Gun_Reload_Back);
            uz_reloaded = true;

            // Eject branch. It runs before the chambering test below and leaves uz_OnceReloaded
            // set, so that test cannot also pass on the same press.
            if (uz_OnceReloaded && uzi_bullets.Bullets_uzi >= 1)
            {
                uz_reloaded = true;
                // This check comes before the decrement. At exactly 1 round, the ejected round is
                // the last one, so the sprite goes off.
                if (uzi_bullets.Bullets_uzi <= 1)
                {
                    BulletOff();
                }
                else
                {
                    BulletOn();
                }

                GameObject go2 = GameObject.Find("uzi_gui_bullets");
                uzi_bullets Script2;
                Script2 = go2.GetComponent<uzi_bullets>();
                Script2.dec_bulets_uzi();


                StartCoroutine(Bullets_Fall());
                StartCoroutine("WaitCaure");
                sa4.PlayOneShot(Gun_Reload_Back);
            }

            // The first chambering happens here on the press whenever the magazine is in, whatever
            // the count.
            if (uz_clip_button.uz_clip && !uz_OnceReloaded)
            {
                sa4.PlayOneShot(Gun_Reload_Back);
                uz_reloaded = true;
                uz_OnceReloaded = true;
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
        shakeRotate.rotateFloat = 0.14f;
        shakeRotate.rotate = 0f;

        GameObject sq_go = GameObject.Find("uz_005_reloading_button");
        AudioSource sa4 = sq_go.GetComponent<AudioSource>();
        Animation sq4 = sq_go.GetComponent<Animation>();


        if (uz_reloaded)
        {
            sq4.Play("uz_reload_part_fwd");
            sa4.PlayOneShot(Gun_Reload_Fwd);
            uz_reloaded = false;
            // The release also chambers a round, but only with the magazine in and at least one
            // round left.
            if (uz_clip_button.uz_clip && uzi_bullets.Bullets_uzi >= 1)
            {
                uz_reloaded = false;
                uz_OnceReloaded = true;
            }
        }

        // Shows the BulletSprite when a round is chambered, the magazine is in and rounds remain.
        if (uz_OnceReloaded && uzi_bullets.Bullets_uzi >= 1 && uz_clip_button.uz_clip)
        {
            if (uzi_bullets.Bullets_uzi < 1)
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
    /// Hides the sprite and emits one MetakEff particle 0.06 s after the pull. About 0.1 s later it
    /// shows the sprite again only if rounds remain.
    /// </summary>
    IEnumerator WaitCaure()
    {
        yield return new WaitForSeconds(0.06f);
        BulletOff();
        MetakAnim();
        yield return new WaitForSeconds(0.1f);

        if (uz_OnceReloaded)
        {
            if (uzi_bullets.Bullets_uzi < 1)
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
        // The falling sound plays 0.55 s after the ejection.
        yield return new WaitForSeconds(0.55f);
        GameObject hs_go = GameObject.Find("uz_005_reloading_button");
        AudioSource hs = hs_go.GetComponent<AudioSource>();
        hs.PlayOneShot(Bull_Fall);
    }
}
