/*
 * Inserts or removes the magazine on each mouse release, playing the matching animation and sound
 * and resetting the shared round count in bereta_bullets. be_click records whether the magazine is
 * in, and the trigger and reload scripts read it. Inserting starts the timed Shake sequence on
 * shakeRotate. Removing zeroes the count, keeps one round if be_reload_script.be_OnceReloaded is
 * set, and sends SarzerReklama to "_init" once be_trigger.P is high enough.
 */
using UnityEngine;
using System.Collections;

public class be_clip_script : MonoBehaviour {


	public AudioClip clip_in;
	public AudioClip clip_out;
	public static bool be_click = false;


	void Start()
        {
           be_clip_script.be_click = false;
        
        }
	
	void OnMouseUp () {

    GameObject clip_go = GameObject.Find("be_004_clip_full");
	Animation anim = clip_go.GetComponent<Animation>();
	AudioSource sounds = clip_go.GetComponent<AudioSource>();
     
		
		
		if(!be_click){
            be_clip_script.be_click = true;
                        
                anim.Play("be_clip_up");
                sounds.PlayOneShot(clip_in);

                
                StartCoroutine(Shake());

                GameObject itemGO = GameObject.Find("bereta_gui_bullets");
                bereta_bullets bullets_be = itemGO.GetComponent<bereta_bullets>();

                // Rule for inserting: a count of 0 becomes max_bullets (9 by default), a count of
                // exactly 1 becomes 10, and any other count stays as it is.
                bool moze = false;
            if (bereta_bullets.Bullets_Be == 0)
            {
                moze = true;
                
            }


            if (moze)
            {
                bullets_be.set_bulets_be(bereta_bullets.max_bullets);
            }  else  {
                if (bereta_bullets.Bullets_Be == 1)
                {
                    bullets_be.set_bulets_be(10);
                }
                
            }
            
			

			}else if(be_click){
                be_clip_script.be_click = false;

                    
                    anim.Play("be_clip_down");
                    sounds.PlayOneShot(clip_out);
            
            
            shakeRotate.rotateFloat = 0.14f;
            shakeRotate.rotate = 0.5f;

            // With max_bullets at 9, the threshold is 36 on be_trigger.P, which Pucaj raises once
            // per shot. P is reset to 0 after the message is sent.
            if( be_trigger.P >= bereta_bullets.max_bullets*4 ) {  GameObject.Find("_init").SendMessage("SarzerReklama");  be_trigger.P=0;  }

            GameObject itemGO = GameObject.Find("bereta_gui_bullets");
                bereta_bullets bullets_be = itemGO.GetComponent<bereta_bullets>();

			// be_OnceReloaded is read right after zeroing, before bereta_bullets.Update can clear
			// that flag for a zero count. So a gun with a chambered round keeps one round.
			bullets_be.set_bulets_be(0);

            if(be_reload_script.be_OnceReloaded)
            {
                bullets_be.set_bulets_be(1);
            }
			

		}

		

	}
	
	
	/// <summary>
	/// Waits 0.09 s and sets one pair of shakeRotate values, then waits 0.13 s and sets a final
	/// pair with rotate at 0.
	/// </summary>
	IEnumerator Shake(){

		 yield return new WaitForSeconds(0.09f);

		 
		
		 shakeRotate.rotateFloat = 0.09f;
		
		shakeRotate.rotate = -1.6f;

		yield return new WaitForSeconds(0.13f);

		
		
		 shakeRotate.rotateFloat = 0.2f;
		
		shakeRotate.rotate = 0.0f;


	}



}
