/*
 * Loads one shell into the Winchester when the mouse is released on the spawned bullet object,
 * provided the magazine is not full and no load animation is running. It plays the load animation,
 * adds a round to the shared count, shakes the view and, 0.05 s later, plays the insert sound. The
 * busy flag clears 0.05 s after that, so loads are spaced at least 0.1 s apart.
 */
using UnityEngine;
using System.Collections;

public class wn_bullet : MonoBehaviour {
    public static bool wn_loaded = false;
    public static bool wn_shell_anim_run;
    public AudioClip Shells_In;

    void Start() {
        wn_loaded = false;
        wn_shell_anim_run = false;
    }

    void OnMouseUp() {
        GameObject bullet_go = GameObject.Find("wn_015_bullet(Clone)");
        Animation anim = bullet_go.GetComponent<Animation>();

        if (winchester_bullets.full_wn == false && wn_shell_anim_run == false) {
            anim.Play("wn_bullet_anim");
            wn_shell_anim_run = true;

        GameObject go_bul = GameObject.Find("winch_gui_bullets");
        winchester_bullets bb = go_bul.GetComponent<winchester_bullets>();
        winchester_bullets.inc_bulets_win();

            StartCoroutine(Shake());
            StartCoroutine(Shell_Load());
        }
    }
    IEnumerator Shake() {

        // The kick starts 0.155 s into the load and settles 0.13 s later.
        yield return new WaitForSeconds(0.155f);
        shakeRotate.rotateFloat = 0.09f;
        shakeRotate.rotate = -0.55f;
        yield return new WaitForSeconds(0.13f);
        shakeRotate.rotateFloat = 0.2f;
        shakeRotate.rotate = 0.0f;
    }

    IEnumerator Shell_Load() {
        yield return new WaitForSeconds(0.05f);
        GameObject bullet_go = GameObject.Find("wn_015_bullet(Clone)");
        AudioSource sound = bullet_go.GetComponent<AudioSource>();
        sound.PlayOneShot(Shells_In);
        StartCoroutine(Wait_Anim());
    }

    IEnumerator Wait_Anim() {
        yield return new WaitForSeconds(0.05f);
        wn_shell_anim_run = false;
    }

    void UnistiME() {
        Destroy(gameObject);
    }
}
