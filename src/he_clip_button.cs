/*
 * Toggles the he magazine between inserted and removed on each mouse press. Each toggle plays the
 * clip and button animations and sounds, changes the static shakeRotate values, and writes the new
 * round count through hekler_bullets. The static he_clip flag records whether the magazine is in.
 * OnMouseUp plays the button release only while the magazine is out.
 */
using UnityEngine;
using System.Collections;

public class he_clip_button : MonoBehaviour {

    public static bool he_clip = false;

    public AudioClip clip_in;
    public AudioClip clip_out;

    void Start()
    {

        he_clip = false;

    }

    void OnMouseDown () {

        GameObject changeInfoObj = GameObject.Find("he_008_clip_full");
        Animation Anim_he_clip = changeInfoObj.GetComponent<Animation>();

        GameObject changeInfoObj2 = GameObject.Find("he_008_clip_button");
        Animation Anim_he_clip_button = changeInfoObj2.GetComponent<Animation>();

        AudioSource AudSrc_he_clip = changeInfoObj.GetComponent<AudioSource>();

        AudioSource AudSrc_he_clip_button = changeInfoObj2.GetComponent<AudioSource>();


        if (he_clip)
        {
    
            he_clip = false;
            Anim_he_clip.Play("he_clip_down");
            Anim_he_clip_button.Play("he_clip_button_pull_up");
            AudSrc_he_clip.PlayOneShot(clip_out);
            AudSrc_he_clip_button.PlayOneShot(clip_out);

            // Once he_trigger.P reaches four full magazines' worth of shots, removing the magazine
            // sends SarzerReklama to the _init object and restarts the count.
            if (he_trigger.P >= hekler_bullets.max_bullets * 4)
            {
                GameObject initScriptObj = GameObject.Find("_init");
                initScriptObj.SendMessage("SarzerReklama");
                he_trigger.P = 0;
            }


            // Removal sets a single shake value, while insertion runs the timed Shake sequence
            // instead.
            shakeRotate.rotateFloat = 0.12f;
            shakeRotate.rotate = -0.5f;

            //Label update
            GameObject findBullets = GameObject.Find("hekler_gui_bullets");
            hekler_bullets hekler_script = findBullets.GetComponent<hekler_bullets>();
            // The count drops to zero, but if he_reload_script.he_OnceReloaded is set, one round
            // stays, so the count goes from 0 to 1.
            hekler_script.set_bulets_he(0);

            if (he_reload_script.he_OnceReloaded)
            {
                hekler_script.set_bulets_he(1);
            }
        }

        else if (!he_clip)
        {
            Anim_he_clip.Play("he_clip_up");
            he_clip = true;
            AudSrc_he_clip.PlayOneShot(clip_in);
            AudSrc_he_clip_button.PlayOneShot(clip_in);
            StartCoroutine(Shake());

            //Label update
           GameObject findBullets = GameObject.Find("hekler_gui_bullets");
           hekler_bullets hekler_script = findBullets.GetComponent<hekler_bullets>();

            // An empty weapon gets a full magazine, and a weapon holding one round is set to the
            // literal 31.
            if (hekler_bullets.Bullets_HE == 0)
                hekler_script.set_bulets_he(hekler_bullets.max_bullets);

            if (hekler_bullets.Bullets_HE == 1)
                hekler_script.set_bulets_he(31);

     

        }
    }


    IEnumerator Shake()
    {

        // Shakes in two steps after insertion: at 0.09 s it sets rotate 1.4 with factor 0.09, then
        // 0.13 s later rotate 0 with factor 0.2.
        yield return new WaitForSeconds(0.09f);


        shakeRotate.rotateFloat = 0.09f;
        shakeRotate.rotate = 1.4f;

        yield return new WaitForSeconds(0.13f);

        shakeRotate.rotateFloat = 0.2f;
        shakeRotate.rotate = 0f;


    }

     void OnMouseUp () {

         GameObject changeInfoObj = GameObject.Find("he_008_clip_full");
         Animation Anim_he_clip = changeInfoObj.GetComponent<Animation>();

         GameObject changeInfoObj2 = GameObject.Find("he_008_clip_button");
         Animation Anim_he_clip_button = changeInfoObj2.GetComponent<Animation>();


         // The button release animation plays only when the magazine is out, that is, after a
         // removal click.
         if (!he_clip)
         {
             Anim_he_clip_button.Play("he_clip_button_pull_off");
         }
        
	}


}
