/*
 * Toggles the M16 clip in and out on each click. Inserting plays the up animation and sound,
 * shakes the view through shakeRotate's static values, and refills the shared bullet count.
 * Removing plays the down animation, clears the reload flag and empties the count.
 */
using UnityEngine;
using System.Collections;

public class m16_clip_script : MonoBehaviour
{
    public static bool m16_clip;
    public AudioClip ClipUp;
    public AudioClip ClipDown;

    public static bool pDole = false;

    void Start()
    {
        m16_clip = false;
        pDole = false;
    }

    void OnMouseDown()
    {
        pDole = true;
        GameObject go = GameObject.Find("m16_016_clip_empty");
        Animation ann = go.GetComponent<Animation>();
        AudioSource clipasc = go.GetComponent<AudioSource>();
        if (m16_clip == false)
        {
            m16_clip = true;
            ann.Play("m16_clip_up");
            clipasc.PlayOneShot(ClipUp);
            StartCoroutine(Shake());
            GameObject gui_go = GameObject.Find("m16_gui_bullets");
            m16_bullets m16 = gui_go.GetComponent<m16_bullets>();
            // The magazine refills only from 0 or 1. A count of 1 means a round stays chambered,
            // so 1 becomes max_bullets + 1, which is 31. When the first check raises 0 to 30, the
            // second check no longer matches.
            if (m16_bullets.Bullets_M16 == 0)
                m16.set_bulets_m(m16_bullets.max_bullets);

            if (m16_bullets.Bullets_M16 == 1)
                m16.set_bulets_m(m16_bullets.max_bullets + 1);
        }
        else if (m16_clip == true)
        {
            ann.Play("m16_clip_down");
            m16_clip = false;
            clipasc.PlayOneShot(ClipDown);
            m16_reload_script.m16_reloaded = false;
            shakeRotate.rotateFloat = 0.120f;
            shakeRotate.rotate = 0.50f;

            // m16_trigger.P is compared with four full magazines, which is 120 with the default of
            // 30. Reaching that sends SarzerReklama to _init and restarts the count.
            if (m16_trigger.P >= m16_bullets.max_bullets * 4)
            {
                GameObject.Find("_init").SendMessage("SarzerReklama");
                m16_trigger.P = 0;
            }

            GameObject gui_go = GameObject.Find("m16_gui_bullets");
            m16_bullets m16 = gui_go.GetComponent<m16_bullets>();


            m16.set_bulets_m(0);

            // After emptying, a chambered round survives removal and is kept as a count of 1.
            if (m16_reload_script.m16_OnceReloaded == true)
                m16.set_bulets_m(1);


        }
    }

    IEnumerator Shake()
    {
        yield return new WaitForSeconds(0.13f);
        shakeRotate.rotateFloat = 0.090f;
        shakeRotate.rotate = -1.6f;

        yield return new WaitForSeconds(0.13f);
        shakeRotate.rotateFloat = 0.2f;
        shakeRotate.rotate = 0f;
    }

    void OnMouseUp()
    {
        pDole = false;
    }
}
