/*
 * Handles the grenade launcher's reload part. A horizontal swipe on the object, or a call to
 * StaviKapislu, slides the part back or forward, using one animation clip played forward or
 * reversed. Sliding back after a shot ejects the spent shell through the grenade clone's animation
 * and clears the trigger script's fired flag. Sliding forward plays a closing sound chosen by
 * whether a grenade is loaded. The static m16_grenade_reloaded flag is the open/closed state that
 * the grenade script reads, and anim_run blocks new swipes while an ejection runs. View shake
 * works by enabling the MasterParent shakeRotate component and setting its static values.
 */
using UnityEngine;
using System.Collections;

public class m16_grenade_reload : MonoBehaviour
{
    public static bool m16_grenade_reloaded = false;
    Vector2 firstPressPos;
    Vector2 secondPressPos;
    Vector2 currentSwipe;
    Quaternion originalLocalRotation;

    public static bool anim_run;
    public AudioClip Gun_Reload_Back;
    public AudioClip Gun_Reload_Fwd;
    public AudioClip Grenade_Fall;
    public AudioClip Locked;

    Animation grenadeAnim;
    private Animation anim;
    private AudioSource sr2;
    public static bool prstDole;
    MonoBehaviour scripta;

    void Start()
    {
        // The component is kept as a MonoBehaviour only so it can be enabled and disabled. A press
        // enables it and release disables it, while the shake coroutines enable it again for their
        // own duration.
        scripta = GameObject.Find("MasterParent").GetComponent<shakeRotate>();
        m16_grenade_reloaded = false;
        anim_run = false;
        prstDole = false;
        GameObject go = GameObject.Find("rel_part");
        anim = go.GetComponent<Animation>();
        sr2 = go.GetComponent<AudioSource>();
    }

    void OnMouseDown()
    {
        prstDole = true;
        firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);


        scripta.enabled = true;
        shakeRotate.rotate = 0.250f;
        shakeRotate.rotateFloat = 0.05f;
    }


    /// <summary>
    /// Toggles the part without a swipe, following the same steps as the right- and left-swipe
    /// branches of OnMouseUp.
    /// </summary>
    public void StaviKapislu()
    {

        if (m16_grenade_reloaded == false)
        {
            m16_grenade_reloaded = true;
            // Rewinding to time 0 at speed 1 plays the back motion from its start. The close
            // branch sets time 1 and speed -1 to play the same clip in reverse.
            anim["rel_part_back"].normalizedTime = 0f;
            anim["rel_part_back"].speed = 1f;
            anim.CrossFade("rel_part_back");

            if (m16_grenade_trigger_script.fired == true)
            {
                GameObject gr_go = GameObject.Find("m16_016_grenade(Clone)");
                grenadeAnim = gr_go.GetComponent<Animation>();
                StartCoroutine(Shell_Out());
                StartCoroutine(Shake2());
                anim_run = true;
                m16_grenade_trigger_script.fired = false;
            }
            sr2.PlayOneShot(Gun_Reload_Back);
        }
        else if (m16_grenade_reloaded == true)
        {
            StartCoroutine(Shake());
            anim["rel_part_back"].normalizedTime = 1f;
            anim["rel_part_back"].speed = -1f;
            anim.CrossFade("rel_part_back");

            if (m16_grenade_script.granade_loaded == false)
                sr2.PlayOneShot(Gun_Reload_Back);
            else
                sr2.PlayOneShot(Gun_Reload_Fwd);

            m16_grenade_reloaded = false;
        }
        else
        {
            sr2.PlayOneShot(Locked);
        }

    }
    public void ReloadFwd()
    {
    }
    void OnMouseUp()
    {
        scripta.enabled = false;
        secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

        currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

        // After normalizing, |y| < 0.5 keeps a swipe within about 30 degrees of horizontal. A drag
        // of (100, 40) becomes about (0.93, 0.37), which counts as a right swipe. A press without
        // movement normalizes to zero and matches neither branch.
        currentSwipe.Normalize();

        // Swipes are ignored while a shell ejection or the grenade trigger's animation runs, but
        // prstDole is still cleared below.
        if (anim_run == false && m16_grenade_trigger_script.animRun == false)
        {
            //swipe right
            if (currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
            {

                if (m16_grenade_reloaded == false)
                {
                    m16_grenade_reloaded = true;
                    anim["rel_part_back"].normalizedTime = 0f;
                    anim["rel_part_back"].speed = 1f;
                    anim.CrossFade("rel_part_back");

                    if (m16_grenade_trigger_script.fired == true)
                    {
                        GameObject gr_go = GameObject.Find("m16_016_grenade(Clone)");
                        grenadeAnim = gr_go.GetComponent<Animation>();
                        StartCoroutine(Shell_Out());
                        StartCoroutine(Shake2());
                        anim_run = true;
                        m16_grenade_trigger_script.fired = false;
                    }
                    sr2.PlayOneShot(Gun_Reload_Back);
                }
                else
                {
                    sr2.PlayOneShot(Locked);
                }
                Debug.Log("  DESNO   ");
            }

            //swipe left
            if (currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
            {
                if (m16_grenade_reloaded == true)
                {
                    StartCoroutine(Shake());
                    anim["rel_part_back"].normalizedTime = 1f;
                    anim["rel_part_back"].speed = -1f;
                    anim.CrossFade("rel_part_back");

                    if (m16_grenade_script.granade_loaded == false)
                        sr2.PlayOneShot(Gun_Reload_Back);
                    else
                        sr2.PlayOneShot(Gun_Reload_Fwd);

                    m16_grenade_reloaded = false;
                }
                else
                {
                    sr2.PlayOneShot(Locked);
                }
                Debug.Log("  LEVO   ");
            }
        }
        prstDole = false;
    }

    IEnumerator Shake()
    {
        scripta.enabled = true;
        yield return new WaitForSeconds(0.14f);
        shakeRotate.rotateFloat = 0.090f;
        shakeRotate.rotate = 1.250f;

        yield return new WaitForSeconds(0.13f);
        shakeRotate.rotateFloat = 0.2f;
        shakeRotate.rotate = 0f;
        yield return new WaitForSeconds(0.6f);
        scripta.enabled = false;

    }

    /// <summary>
    /// A larger kick (rotate 10) for the ejection. The view then settles back, and the shake
    /// component is turned off about 1.23 s after the start.
    /// </summary>
    IEnumerator Shake2()
    {
        scripta.enabled = true;
        yield return new WaitForSeconds(0.08f);
        shakeRotate.rotateFloat = 0.06f;
        shakeRotate.rotate = 10f;

        yield return new WaitForSeconds(0.55f);
        shakeRotate.rotateFloat = 0.12f;
        shakeRotate.rotate = 0f;

        yield return new WaitForSeconds(0.6f);
        scripta.enabled = false;

    }

    IEnumerator Shell_Out()
    {
        yield return new WaitForSeconds(0.2f);
        // Once m16_grenade_trigger_script.P reaches 4, main_init.SarzerReklama is called before
        // the count restarts.
        if (m16_grenade_trigger_script.P >= 4)
        {
            main_init.SarzerReklama();
            m16_grenade_trigger_script.P = 0;
        }
        // The loaded-shell sprite is hidden as the shell animation starts; the grenade script
        // shows it again after the next load.
        SpriteRenderer shell = GameObject.Find("ShellPart").GetComponent<SpriteRenderer>();
        shell.enabled = false;
        grenadeAnim.Play("shell_out");
        StartCoroutine(Shell_Fall());
        // anim_run is cleared 0.2 s after the back swipe, so swipes work again while the fall
        // sound is still waiting in Shell_Fall.
        anim_run = false;
    }

    IEnumerator Shell_Fall()
    {
        yield return new WaitForSeconds(0.6f);
        GameObject rel_go = GameObject.Find("rel_part");
        AudioSource rel_sound = rel_go.GetComponent<AudioSource>();
        rel_sound.PlayOneShot(Grenade_Fall);
    }


}
