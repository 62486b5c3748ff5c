/*
 * Toggles the Winchester's back trigger on each click, playing the pull-up or pull-off animation
 * with the same cocking sound and flipping the public static wn_b_trigger flag.
 */
using UnityEngine;

public class wn_back_trigger : MonoBehaviour {
    public AudioClip GUN_COCK;
    public static bool wn_b_trigger = false;

    void OnMouseDown() {
        GameObject back_tr_go = GameObject.Find("wn_015_back_trigger");
        Animation back = back_tr_go.GetComponent<Animation>();
        AudioSource au = back_tr_go.GetComponent<AudioSource>();

        if (wn_b_trigger == false) {
            wn_b_trigger = true;
            back.Play("wn_back_trigger_pull_up");
            au.PlayOneShot(GUN_COCK);
        }

        else if (wn_b_trigger == true) {
            wn_b_trigger = false;
            back.Play("wn_back_trigger_pull_off");
            au.PlayOneShot(GUN_COCK);
        }
    }
}
