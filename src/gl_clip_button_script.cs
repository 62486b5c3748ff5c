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

    GameObject wn_go = GameObject.Find("gl_003_clip_full");
	Animation wn_an = wn_go.GetComponent<Animation>();
	AudioSource wn_an2 = wn_go.GetComponent<AudioSource>();

        GameObject itemGO = GameObject.Find("glock_gui_bullets");
        glock_bullets kkk = (glock_bullets) itemGO.GetComponent(typeof(glock_bullets));

		if(!ClickGl){
            gl_clip_button_script.ClickGl = true;
                        
                wn_an.Play("gl_clip_up");
                wn_an2.PlayOneShot(clip_in);

                StartCoroutine(Shake());

            if (glock_bullets.Bullets_Gl == 0)
            {
                kkk.set_bulets_gl(9);
            }
            else if (glock_bullets.Bullets_Gl == 1)
            {
                kkk.set_bulets_gl(10);
            }

			}else if(ClickGl){
                gl_clip_button_script.ClickGl = false;

                    wn_an.Play("gl_clip_down");
                    wn_an2.PlayOneShot(clip_out);

            shakeRotate.rotateFloat = 0.14f;
            shakeRotate.rotate = 0.5f;

            if( gl_triggerscript.P >= glock_bullets.max_bullets*4 ) {  GameObject.Find("_init").SendMessage("SarzerReklama");  gl_triggerscript.P=0;  }

			kkk.set_bulets_gl(0);

            if(gl_reload_script.gl_OnceReloaded)
            {
                kkk.set_bulets_gl(1);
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
