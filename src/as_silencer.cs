/*
 * Attaches or removes the silencer on each mouse release by playing the sil animation forward or
 * backward at 1.5 speed. silencer_on holds whether the silencer is attached. sil_anim_on blocks
 * further clicks until a coroutine clears it, 1.15 s after attaching or 2.5 s after removing.
 */
using UnityEngine;
using System.Collections;

public class as_silencer : MonoBehaviour {

    public static bool silencer_on = false;
    public static bool sil_anim_on;
    public AudioClip silencer;
    public AudioClip silencer_reverse;

    void Start ()
    {
        silencer_on = false;
        sil_anim_on = false;
    }

    private void OnMouseUp()
    {
        GameObject sq_go = GameObject.Find("as_006_silencer_1");
        Animation anim = sq_go.GetComponent<Animation>();

        // The first block sets sil_anim_on, so the second test fails in the same call and one
        // click makes only one change.
        if (!silencer_on && !sil_anim_on)
        {
            silencer_on = true;
            sil_anim_on = true;
            StartCoroutine(Silencer());
            // Plays forward from the start at 1.5x. The removal branch starts at the end with
            // speed -1.5 to run the same clip in reverse.
            anim["sil"].normalizedTime = 0f;
            anim["sil"].speed = 1.5f;
            anim.CrossFade("sil");
        }
        if (silencer_on && !sil_anim_on)
        {
            silencer_on = false;
            sil_anim_on = true;

            anim["sil"].normalizedTime = 1f;
            anim["sil"].speed = -1.5f;
            anim.CrossFade("sil");
            StartCoroutine(Wait());
            StartCoroutine(Silencer2());
        }
    }

    /// <summary>
    /// Clears the block and plays the attach sound once the forward animation has run for 1.15 s.
    /// </summary>
    IEnumerator Silencer()
    {
        GameObject as_go = GameObject.Find("as_006_silencer_1");
        AudioSource sr1 = as_go.GetComponent<AudioSource>();
        yield return new WaitForSeconds(1.15f);
        sil_anim_on = false;
        sr1.PlayOneShot(silencer);
    }

    /// <summary>
    /// Plays the removal sound 0.35 s into the reverse animation.
    /// </summary>
    IEnumerator Wait()
    {
        GameObject as_go = GameObject.Find("as_006_silencer_1");
        AudioSource sr1 = as_go.GetComponent<AudioSource>();
        yield return new WaitForSeconds(0.35f);
        sr1.PlayOneShot(silencer_reverse);
    }

    IEnumerator Silencer2()
    {
        GameObject as_go = GameObject.Find("as_006_silencer_1");
        AudioSource sr1 = as_go.GetComponent<AudioSource>();
        yield return new WaitForSeconds(2.5f);
        sil_anim_on = false;
    }

    private void Update()
    {

    }
}
