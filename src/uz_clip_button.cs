using UnityEngine;
using System.Collections;

public class uz_clip_button : MonoBehaviour {


	public AudioClip clip_in;
	public AudioClip clip_out;
	public static bool uz_clip = false;


	void Start()
        {
           uz_clip_button.uz_clip = false;
           
           shakeRotate.rotate = -0.4f;
        }
	
	void OnMouseDown () {


        GameObject wn_go = GameObject.Find("uz_005_clip_button");
		Animation wn_an = wn_go.GetComponent<Animation>();
		GameObject wn_go3 = GameObject.Find("uz_005_clip_full");
		Animation wn_an3 = wn_go3.GetComponent<Animation>();
		
		
		GameObject wn_go2 = GameObject.Find("uz_005_clip_button");
		AudioSource wn_an2 = wn_go2.GetComponent<AudioSource>();
		GameObject wn_go4 = GameObject.Find("uz_005_clip_full");
		AudioSource wn_an4 = wn_go4.GetComponent<AudioSource>();
		
		
		
		if(!uz_clip){
               uz_clip_button.uz_clip = true;
                 wn_an3.Play("uz_clip_up");
                wn_an2.PlayOneShot(clip_in);
                wn_an4.PlayOneShot(clip_in);
                
                StartCoroutine(Shake());

                GameObject itemGO = GameObject.Find("uzi_gui_bullets");
                uzi_bullets kkk = (uzi_bullets) itemGO.GetComponent(typeof(uzi_bullets));

                bool moze = false;
            if (uzi_bullets.Bullets_uzi == 0) {
                moze = true;
            }
                       
                if (moze)
                {
                    kkk.set_bulets_uzi(32);
                }
                else
                {
                    if (uzi_bullets.Bullets_uzi == 1)
                    {
                        kkk.set_bulets_uzi(33);
                    }
                }

                

			}else if(uz_clip){
                uz_clip_button.uz_clip = false;
                     wn_an3.Play("uz_clip_down");
                    wn_an2.PlayOneShot(clip_out);
				    wn_an4.PlayOneShot(clip_out);
            if( uz_trigger.P >= uzi_bullets.max_bullets*4 ) {  GameObject.Find("_init").SendMessage("SarzerReklama");  uz_trigger.P=0;  }
            shakeRotate.rotateFloat = 0.12f;
            shakeRotate.rotate = -0.4f;

            GameObject itemGO = GameObject.Find("uzi_gui_bullets");
            uzi_bullets kkk = (uzi_bullets) itemGO.GetComponent(typeof(uzi_bullets));

            kkk.set_bulets_uzi(0);

            if (uz_reload_script.uz_OnceReloaded)
            {
                kkk.set_bulets_uzi(1);
            }

			

		}

		

	}
	
	void OnMouseUp () {
		GameObject wn_go3 = GameObject.Find("uz_005_clip_full");
		Animation wn_an3 = wn_go3.GetComponent<Animation>();
		GameObject wn_go = GameObject.Find("uz_005_clip_button");
		Animation wn_an = wn_go.GetComponent<Animation>();
		
		
		if(!uz_clip){
            
		}
        else if (uz_clip){
                
        }
		
		
		
	}
	
	
	IEnumerator Shake(){

		 yield return new WaitForSeconds(0.09f);

		 
		
		 shakeRotate.rotateFloat = 0.2f;
		
		shakeRotate.rotate = 0.0f;




	}



}
