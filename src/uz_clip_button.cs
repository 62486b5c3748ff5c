/*
 * Inserts or removes the uzi magazine on each mouse press, playing the clip animation and playing
 * clip_in or clip_out on both the button's and the magazine's AudioSource. uz_clip records whether
 * the magazine is in. Inserting starts the Shake sequence and refills the count through
 * uzi_bullets. Removing zeroes the count, keeps one round if uz_reload_script.uz_OnceReloaded is
 * set, and sends SarzerReklama to "_init" once uz_trigger.P reaches four times max_bullets.
 */
using UnityEngine;
using System.Collections;

public class uz_clip_button : MonoBehaviour {


	public AudioClip clip_in;
	public AudioClip clip_out;
	public static bool uz_clip = false;


	void Start()
        {
           uz_clip_button.uz_clip = false;
           
           // Sets the same rotate value that removing the magazine uses.
           shakeRotate.rotate = -0.4f;
        }
	
	void OnMouseDown () {


        GameObject button_go = GameObject.Find("uz_005_clip_button");
		Animation button_anim = button_go.GetComponent<Animation>();
		GameObject clip_go = GameObject.Find("uz_005_clip_full");
		Animation clip_anim = clip_go.GetComponent<Animation>();
		
		
		AudioSource button_snd = button_go.GetComponent<AudioSource>();
		AudioSource clip_snd = clip_go.GetComponent<AudioSource>();
		
		
		
		if(!uz_clip){
               uz_clip_button.uz_clip = true;
                 clip_anim.Play("uz_clip_up");
                button_snd.PlayOneShot(clip_in);
                clip_snd.PlayOneShot(clip_in);
                
                StartCoroutine(Shake());

                GameObject itemGO = GameObject.Find("uzi_gui_bullets");
                uzi_bullets bullets_uzi = itemGO.GetComponent<uzi_bullets>();

                // Rule for inserting: a count of 0 becomes uzi_bullets.max_bullets, a count of
                // exactly 1 becomes 33, and any other count stays as it is.
                bool moze = false;
            if (uzi_bullets.Bullets_uzi == 0) {
                moze = true;
            }
                       
                if (moze)
                {
                    bullets_uzi.set_bulets_uzi(uzi_bullets.max_bullets);
                }
                else
                {
                    if (uzi_bullets.Bullets_uzi == 1)
                    {
                        bullets_uzi.set_bulets_uzi(33);
                    }
                }

                

			}else if(uz_clip){
                uz_clip_button.uz_clip = false;
                     clip_anim.Play("uz_clip_down");
                    button_snd.PlayOneShot(clip_out);
				    clip_snd.PlayOneShot(clip_out);
            // P is reset to 0 after the message is sent, so the next message needs another full
            // run of shots.
            if( uz_trigger.P >= uzi_bullets.max_bullets*4 ) {  GameObject.Find("_init").SendMessage("SarzerReklama");  uz_trigger.P=0;  }
            shakeRotate.rotateFloat = 0.12f;
            shakeRotate.rotate = -0.4f;

            GameObject itemGO = GameObject.Find("uzi_gui_bullets");
            uzi_bullets bullets_uzi = itemGO.GetComponent<uzi_bullets>();

            // Zeroing first and then setting 1 leaves one round when uz_OnceReloaded is true, and
            // none otherwise.
            bullets_uzi.set_bulets_uzi(0);

            if (uz_reload_script.uz_OnceReloaded)
            {
                bullets_uzi.set_bulets_uzi(1);
            }

			

		}

		

	}
	
	void OnMouseUp () {
		GameObject clip_go = GameObject.Find("uz_005_clip_full");
		Animation clip_anim = clip_go.GetComponent<Animation>();
		GameObject button_go = GameObject.Find("uz_005_clip_button");
		Animation button_anim = button_go.GetComponent<Animation>();
		
		
		if(!uz_clip){
            
		}
        else if (uz_clip){
                
        }
		
		
		
	}
	
	
	/// <summary>
	/// After 0.09 s, sets shakeRotate.rotateFloat to 0.2 and rotate to 0.
	/// </summary>
	IEnumerator Shake(){

		 yield return new WaitForSeconds(0.09f);

		 
		
		 shakeRotate.rotateFloat = 0.2f;
		
		shakeRotate.rotate = 0.0f;




	}



}
