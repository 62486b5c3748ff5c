/*
 * Toggles the sniper clip between removed and inserted on each click, playing clip and button
 * animations, sounds and a camera shake, and rewrites the shared round count to match. Removing a
 * clip empties the magazine but keeps one round when the bolt has chambered it and no shot has
 * fired since. Inserting fills the magazine, with one extra for a chambered round. awp_clip is the
 * flag the trigger checks before firing.
 */
using UnityEngine;
using System.Collections;

public class awp_clip_button : MonoBehaviour {
    public static bool awp_clip = false;
    public AudioClip clip_in;
    public AudioClip clip_out;

    void Start() {
        awp_clip = false;
    }

    void OnMouseDown() {
        GameObject clip_go = GameObject.Find("awp_013_clip_full");
        Animation clip = clip_go.GetComponent<Animation>();

        GameObject clip_b_go = GameObject.Find("awp_013_clip_button");
        Animation clip_b = clip_b_go.GetComponent<Animation>();

        AudioSource sr = clip_go.GetComponent<AudioSource>();
        AudioSource sr2 = clip_b_go.GetComponent<AudioSource>();
        if(awp_clip == true) {
            awp_clip = false;
            clip.Play("awp_clip_down");
            clip_b.Play("awp_clip_button_pull_up");
            shakeRotate.rotateFloat = 0.12f;
            shakeRotate.rotate = 0.5f;
            sr.PlayOneShot(clip_out);
            sr2.PlayOneShot(clip_out);

            // P counts shots fired, so with max_bullets 5 the message goes to _init after 20
            // shots, then the counter restarts.
            if (awp_trigger.P >= awp_bullets.max_bullets * 4)
            {
                GameObject.Find("_init").SendMessage("SarzerReklama");
                awp_trigger.P = 0;
            }

            GameObject go_bul = GameObject.Find("awp_bullets");
            awp_bullets bulets = go_bul.GetComponent<awp_bullets>();
            bulets.set_bulets_awp(0);
            // A round already chambered by the bolt and not yet fired survives clip removal, so
            // the count drops to 1 instead of 0.
            if(awp_reload.awp_Once_Reloaded && !awp_trigger.awp_clicked) {
                bulets.set_bulets_awp(1);
            }
        } else if(awp_clip == false) {
            clip.Play("awp_clip_up");
            StartCoroutine(Shake());
            awp_clip = true;
            GameObject go_bul = GameObject.Find("awp_bullets");
            awp_bullets bulets = go_bul.GetComponent<awp_bullets>();
            // Both checks run in order: a count of 0 becomes 5 and a count of 1 becomes 6 (with
            // max_bullets 5), and any other count is left unchanged.
            if(awp_bullets.Bullets_Awp==0) {
                bulets.set_bulets_awp(awp_bullets.max_bullets);
            }

            if(awp_bullets.Bullets_Awp==1) {
                bulets.set_bulets_awp(awp_bullets.max_bullets + 1);
            }
        }
    }
    IEnumerator Shake() {
        GameObject clip_go3 = GameObject.Find("awp_013_clip_full");
        AudioSource sr3 = clip_go3.GetComponent<AudioSource>();

        GameObject clip_b_go4 = GameObject.Find("awp_013_clip_button");
        AudioSource sr4 = clip_b_go4.GetComponent<AudioSource>();

        yield return new WaitForSeconds(0.09f);
        shakeRotate.rotateFloat = 0.09f;
        shakeRotate.rotate = -1.4f;
        yield return new WaitForSeconds(0.13f);
        shakeRotate.rotateFloat = 0.2f;
        shakeRotate.rotate = 0.0f;
        sr3.PlayOneShot(clip_in);
        sr4.PlayOneShot(clip_in);
    }
    void OnMouseUp() {
        GameObject clip_go = GameObject.Find("awp_013_clip_full");
        Animation clip = clip_go.GetComponent<Animation>();

        GameObject clip_b_go = GameObject.Find("awp_013_clip_button");
        Animation clip_b = clip_b_go.GetComponent<Animation>();
        if (awp_clip == false) {
            clip_b.Play("awp_clip_button_pull_off");
        }
    }
}
