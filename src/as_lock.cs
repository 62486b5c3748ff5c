/*
 * Cycles the rifle's fire selector on each mouse release through four states held in static flags:
 * locked, semi, auto, then round, and back to locked. Each step plays a selector animation and the
 * cock sound. Start puts it in locked with the other flags cleared, and every step leaves exactly
 * one flag set, so other scripts can test any single flag.
 */
using UnityEngine;

public class as_lock : MonoBehaviour
{
    public static bool as_locked = true;
    public static bool as_semi;
    public static bool as_auto;
    public static bool as_round;
    public AudioClip cock;

    void Start()
    {
        as_locked = true;
        as_semi = false;
        as_auto = false;
        as_round = false;
    }

    private void OnMouseUp()
    {
        GameObject lock_go = GameObject.Find("as_006_lock");
        Animation anim = lock_go.GetComponent<Animation>();
        AudioSource sa = lock_go.GetComponent<AudioSource>();


        if (as_locked)
        {
            as_locked = false;
            as_semi = true;
            as_auto = false;
            anim.Play("as_locked_semi_mode");
            sa.PlayOneShot(cock);
        }
        else if (!as_locked)
        {
            if (as_semi)
            {
                as_locked = false;
                as_semi = false;
                as_auto = true;
                anim.Play("as_semi_auto_mode");
                sa.PlayOneShot(cock);
            }
            else if (!as_semi)
            {
                if (as_auto)
                {
                    // The round state plays the as_auto_semi_mode animation.
                    as_round = true;
                    as_semi = false;
                    as_auto = false;
                    anim.Play("as_auto_semi_mode");
                    sa.PlayOneShot(cock);
                }
                else if (as_round)
                {
                    as_round = false;
                    as_locked = true;
                    anim.Play("as_semi_locked_mode");
                    sa.PlayOneShot(cock);
                }
            }
        }
    }

    private void OnMouseDown()
    {
    }
}
