/*
 * Animates the back trigger and plays its click sound, and keeps its cocked state in the static
 * be_trigger flag that the reload and trigger scripts also read and set. OnEnable caches the
 * Animation that every b_trig_* method uses, so it has to run before any of them is called. Each
 * method plays the single clip "be_back_trigger_back", either forward or in reverse from its end.
 */
using UnityEngine;

public class be_back_trigger : MonoBehaviour {

public AudioClip GUN_COCK;
    private GameObject trigger_go;
    private Animation anim;
    /// <summary>
    /// Static, so every instance shares one value. Start resets it to false, and the other scripts
    /// set it directly to stay in step with the animation.
    /// </summary>
    public static bool be_trigger = false;


    void Start()
    {
        
        be_back_trigger.be_trigger = false;
    }
    void OnEnable () {
        trigger_go = GameObject.Find("be_004_back_trigger");
        anim = trigger_go.GetComponent<Animation>();

    }
	
	public void b_trig_back () {
      
            // Rewinding to time 0 with speed 1 plays the clip forward from its start.
            anim["be_back_trigger_back"].normalizedTime = 0.0f;
            anim["be_back_trigger_back"].speed = 1.0f;
            anim.CrossFade("be_back_trigger_back");
        }

    public void b_trig_fwd()
    {

        // Starting at the clip's end with a negative speed plays the same clip backwards, which
        // returns the part forward.
        anim["be_back_trigger_back"].normalizedTime = 1.0f;
        anim["be_back_trigger_back"].speed = -1.0f;
        anim.CrossFade("be_back_trigger_back");
    }

     public void b_trig_fwdX4()
    {

        anim["be_back_trigger_back"].normalizedTime = 1.0f;
        // Plays the same reverse motion at four times the normal speed.
        anim["be_back_trigger_back"].speed = -4.0f;
        anim.CrossFade("be_back_trigger_back");
    }

        void OnMouseDown()
        {

        AudioSource sounds = trigger_go.GetComponent<AudioSource>();

        // Each click flips be_trigger and plays the matching direction. Both branches use the same
        // GUN_COCK sound.
        if (!be_trigger)
            {
                be_back_trigger.be_trigger = true;
                b_trig_back();
                sounds.PlayOneShot(GUN_COCK);
            }
            else if (be_back_trigger.be_trigger)
            {
                be_back_trigger.be_trigger = false;
                b_trig_fwd();
                sounds.PlayOneShot(GUN_COCK);
            }
        }
	
}
