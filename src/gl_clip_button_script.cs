/*
 * Glock magazine button. Each release toggles ClickGl. Going in plays gl_clip_up and a shake, then
 * fills an empty count to max_bullets or sets 10 if one round is chambered. Coming out plays
 * gl_clip_down, may ask _init for the interstitial ad, and sets the count to 0, or to 1 when
 * gl_reload_script reports a chambered round.
 */
using UnityEngine;
using System.Collections;

public class gl_clip_button_script : MonoBehaviour {


	public AudioClip clip_in;
	public AudioClip clip_out;
	public static bool ClickGl = false;


	void Start()
        {
           gl_clip_button_script.ClickGl = false;
        }
	
	void OnMouseUp () {

    GameObject clip_go = GameObject.Find("gl_003_clip_full");
	Animation anim = clip_go.GetComponent<Animation>();
	AudioSource sounds = clip_go.GetComponent<AudioSource>();

        GameObject itemGO = GameObject.Find("glock_gui_bullets");
        glock_bullets bullets_gl = itemGO.GetComponent<glock_bullets>();

		if(!ClickGl){
            gl_clip_button_script.ClickGl = true;
                        
                anim.Play("gl_clip_up");
                sounds.PlayOneShot(clip_in);

                StartCoroutine(Shake());

            // Any count other than 0 or 1 is left untouched when the magazine goes in.
            if (glock_bullets.Bullets_Gl == 0)
            {
                bullets_gl.set_bulets_gl(glock_bullets.max_bullets);
            }
            else if (glock_bullets.Bullets_Gl == 1)
            {
                bullets_gl.set_bulets_gl(10);
            }

			}else if(ClickGl){
                gl_clip_button_script.ClickGl = false;

                    anim.Play("gl_clip_down");
                    sounds.PlayOneShot(clip_out);

            shakeRotate.rotateFloat = 0.14f;
            shakeRotate.rotate = 0.5f;

            // Example: with max_bullets 15, the ad is requested once gl_triggerscript.P reaches 60
            // shots, and P starts again from 0.
            if( gl_triggerscript.P >= glock_bullets.max_bullets*4 ) {  GameObject.Find("_init").SendMessage("SarzerReklama");  gl_triggerscript.P=0;  }

			bullets_gl.set_bulets_gl(0);

            if(gl_reload_script.gl_OnceReloaded)
            {
                bullets_gl.set_bulets_gl(1);
            }
		}
	}
	
	
	IEnumerator Shake(){

		 yield return new WaitForSeconds(0.09f);

		 shakeRotate.rotateFloat = 0.09f;
		shakeRotate.rotate = -1.6f;

		yield return new WaitForSeconds(0.13f);

		 shakeRotate.rotateFloat = 0.2f;
		shakeRotate.rotate = 0.0f;
	}

}
