/*
 * Start sets the static flags to locked and not auto. LockOn and LockOff each play their own
 * animation with the one lock sound.
 */
using UnityEngine;

// the break-action lock on "lock", swiped by pozoviKocnicu
public class swipeLockShotgun : MonoBehaviour {
    public static bool locked;
    public static bool done;
    public static bool auto;
    public AudioClip lockSnd;

    void Start () {
        locked = true;
        auto = false;
    }

    void LockOn()
    {
        GetComponent<Animation>().Play("lockOn");
        GetComponent<AudioSource>().PlayOneShot(lockSnd);
    }

    void LockOff()
    {
        GetComponent<Animation>().Play("lockOff");
        GetComponent<AudioSource>().PlayOneShot(lockSnd);
    }
}
