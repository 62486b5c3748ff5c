/*
 * Switches the safety lock on each mouse release, playing the lock animation and sound. be_locked
 * and be_fire are static flags read by be_trigger, and each click flips both of them at once.
 */
using UnityEngine;

public class be_lock_script : MonoBehaviour
{

    public static bool be_locked = true;
    public static bool be_fire = false;

    public AudioClip Lock;

    void Start()
    {

         be_lock_script.be_locked = true;

         

    }

    void OnMouseUp()
    {

        GameObject lock_go = GameObject.Find("be_004_lock");
        Animation anim = lock_go.GetComponent<Animation>();
        AudioSource sounds = lock_go.GetComponent<AudioSource>();
      
                if (be_lock_script.be_locked)
                {
                    be_lock_script.be_locked = false;
                    be_fire = true;

                    anim.Play("be_lock_up");
                    sounds.PlayOneShot(Lock);
           
                }
                else if (be_fire)
                {
           
                    be_fire = false;
                    be_lock_script.be_locked = true;
                    anim.Play("be_lock_down");
                    sounds.PlayOneShot(Lock);
                }
    }

}
