/*
 * Toggles the rifle's magazine in and out on each mouse release over this object, playing the in
 * or out animation and sound on the as_006_clip_full object. The state sits in the static as_clip,
 * which Start resets and which the trigger and reload scripts can read. Inserting refills the
 * count through assault_bullets and starts a short shake. Removing empties the count but keeps one
 * chambered round.
 */
using UnityEngine;
using System.Collections;

public class as_clip_button : MonoBehaviour
{
    public static bool as_clip = false;
    public AudioClip clip_in;
    public AudioClip clip_out;

    void Start()
    {
        as_clip = false;
    }
    private void OnMouseUp()
    {
        GameObject clip_go = GameObject.Find("as_006_clip_full");
        Animation anim = clip_go.GetComponent<Animation>();
        AudioSource sound = clip_go.GetComponent<AudioSource>();

        if (!as_clip)
        {
            as_clip = true;

            anim.Play("as_clip_up");
            sound.PlayOneShot(clip_in);

            StartCoroutine(Shake());

            GameObject go2 = GameObject.Find("assault_gui_bullets");
            assault_bullets bullets;
            bullets = go2.GetComponent<assault_bullets>();
            // Only counts of 0 and 1 refill. A count of 0 gives max_bullets, and 1 (a round
            // already chambered) gives one more, e.g. 31 if max_bullets is 30. Any other count
            // stays as it is.
            if (assault_bullets.Bullets_AR == 0)
            {
                bullets.set_bulets_ar(assault_bullets.max_bullets);
            }
            if (assault_bullets.Bullets_AR == 1)
            {
                bullets.set_bulets_ar(assault_bullets.max_bullets + 1);
            }
        }
        else if (as_clip)
        {
            as_clip = false;

            anim.Play("as_clip_down");
            sound.PlayOneShot(clip_out);
            shakeRotate.rotateFloat = 0.12f;
            shakeRotate.rotate = 0.5f;

            // Once as_trigger.P reaches four times max_bullets, the message goes to _init and the
            // counter starts over from 0.
            if (as_trigger.P >= assault_bullets.max_bullets * 4)
            {
                GameObject.Find("_init").SendMessage("SarzerReklama");
                as_trigger.P = 0;
            }

            GameObject go2 = GameObject.Find("assault_gui_bullets");
            assault_bullets bullets;
            bullets = go2.GetComponent<assault_bullets>();
            bullets.set_bulets_ar(0);
            if (as_reload_script.as_OnceReloaded)
            {
                bullets.set_bulets_ar(1);
            }
        }
    }

    /// <summary>
    /// Waits 0.09 s and swings shakeRotate to -1.5, then after 0.13 s brings rotate back to 0.
    /// </summary>
    IEnumerator Shake()
    {
        yield return new WaitForSeconds(0.09f);
        shakeRotate.rotateFloat = 0.09f;
        shakeRotate.rotate = -1.5f;
        yield return new WaitForSeconds(0.13f);
        shakeRotate.rotateFloat = 0.2f;
        shakeRotate.rotate = 0f;
    }
}
