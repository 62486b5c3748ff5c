/*
 * Each click steps the hammer from down to half cock, from half to full cock, and from full cock
 * straight back down, each step with its own animation and sound. Gauge2's animator turns on at
 * full cock and off on decock. Two static flags hold the state, and Start clears both.
 */
using UnityEngine;

/// <summary>
/// The musket's hammer on Oroz: half cock, full cock, decock.
/// </summary>
public class orozFlint : MonoBehaviour
{
    public static bool cocked;
    public static bool halfCocked;
    public AudioClip halfCockSnd;
    public AudioClip cockSnd;
    Animator gauge2anim;

    void Start()
    {
        cocked = false;
        halfCocked = false;
        gauge2anim = GameObject.Find("Gauge2").GetComponent<Animator>();
    }

    void OnMouseDown()
    {
        // No click counts while the static musketRot flag is set.
        if (rifleRotate.musketRot) return;
        if (!halfCocked && !cocked)
        {
            GetComponent<Animator>().Play("orozHalfCock");
            GetComponent<AudioSource>().PlayOneShot(halfCockSnd);
            halfCocked = true;
        }
        else if (halfCocked)
        {
            GetComponent<Animator>().Play("orozCock");
            GetComponent<AudioSource>().PlayOneShot(cockSnd);
            halfCocked = false;
            cocked = true;
            gauge2anim.Play("gauge2On");
        }
        else
        {
            GetComponent<Animator>().Play("orozDecock");
            GetComponent<AudioSource>().PlayOneShot(halfCockSnd);
            cocked = false;
            gauge2anim.Play("gauge2Off");
        }
    }
}
