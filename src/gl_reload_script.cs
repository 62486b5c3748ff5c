/*
 * Glock slide. A press pulls the slide back; with a round chambered it ejects that round, lowers
 * glock_bullets, and plays a falling sound 0.8 s later. With no round chambered but the magazine
 * in and loaded, the press chambers one. A release plays the back clip in reverse. BulletSprite
 * shows whether a round sits in the chamber, and the WaitCaure coroutine hides it and then
 * restores it from the new count.
 */
using UnityEngine;
using System.Collections;

public class gl_reload_script : MonoBehaviour {

	public static bool gl_OnceReloaded;
	public static bool gl_reload = false; // slide held back by the trigger after the last round

        public AudioClip Gun_Reload_Back;
        public AudioClip Gun_Reload_Fwd;
        public AudioClip Bullets_falls;

		private GameObject MetakEff;

		void Start()
        {
           gl_OnceReloaded = false;
           gl_reload = false;

		   // Meci must exist when Start runs, because MetakAnim uses this reference from then on.
		   MetakEff = GameObject.Find("Meci");
        }

	void OnMouseDown(){

		GameObject gl_go = GameObject.FindGameObjectWithTag("reload_part_gl");
		Animation gl = gl_go.GetComponent<Animation>();
		AudioSource sr = gl_go.GetComponent<AudioSource>();

        shakeRotate.rotateFloat = 0.11f;
        shakeRotate.rotate = 2.0f;

        // While gl_reload is set the slide is already back, so the back clip is not restarted.
        // Either way the flag is cleared just after.
        if (!gl_reload)
        {
            gl["gl_reload_back"].normalizedTime = 0.0f;
            gl["gl_reload_back"].speed = 1.0f;
            gl.CrossFade("gl_reload_back");
        }
        sr.PlayOneShot(Gun_Reload_Back);
        gl_reload = false;

        if (gl_OnceReloaded && glock_bullets.Bullets_Gl >= 1)
            {
                // The round being ejected is still counted here, so exactly 1 means the chamber
                // ends empty. Example: at 5 the sprite stays on and the count drops to 4.
                if (glock_bullets.Bullets_Gl <= 1)
                {
                    BulletOff();
                }
                else
                {
                    BulletOn();
                }
                StartCoroutine("WaitCaure");

            GameObject itemGO = GameObject.Find("glock_gui_bullets");
            glock_bullets bullets_gl = itemGO.GetComponent<glock_bullets>();
            bullets_gl.dec_bulets_gl();

			StartCoroutine(Bullets());
        }
        else if (gl_clip_button_script.ClickGl && glock_bullets.Bullets_Gl >= 1)
        {
            gl_OnceReloaded = true;
        }
	}

	void OnMouseUp ()
        {
			shakeRotate.rotateFloat = 0.16f;
            shakeRotate.rotate = 0.0f;

		GameObject gl_go = GameObject.FindGameObjectWithTag("reload_part_gl");
		Animation gl = gl_go.GetComponent<Animation>();
		AudioSource sr = gl_go.GetComponent<AudioSource>();

        // Starting at the end with speed -1 plays the back clip backwards, so one clip serves both
        // directions.
        gl["gl_reload_back"].normalizedTime = 1.0f;
        gl["gl_reload_back"].speed = -1.0f;
        gl.CrossFade("gl_reload_back");
        sr.PlayOneShot(Gun_Reload_Fwd);

				if (glock_bullets.Bullets_Gl < 1)
                {
                    BulletOff();
                }
                else
                {
                    BulletOn();
                }
	}


	void BulletOn(){

		GameObject.Find("BulletSprite").GetComponent<SpriteRenderer>().enabled = true;
	}
	
	void BulletOff(){

		GameObject.Find("BulletSprite").GetComponent<SpriteRenderer>().enabled = false;
	}
	
		void MetakAnim(){
		
		MetakEff.GetComponent<ParticleSystem>().Emit(1);
	}
	
	/// <summary>
	/// Hides the chamber sprite and throws out a round at 0.13 s. At 0.23 s it shows the sprite
	/// again only if rounds remain, using the count already lowered by OnMouseDown.
	/// </summary>
	IEnumerator WaitCaure(){

		  yield return new WaitForSeconds(0.13f);
		   BulletOff();
		   MetakAnim();
		   
		   yield return new WaitForSeconds(0.1f);

        if(gl_OnceReloaded)
        {
        if (glock_bullets.Bullets_Gl < 1)
                {
                    BulletOff();
                }
                else
                {
                    BulletOn();
                }
        }
	}

	IEnumerator Bullets(){
		
		yield return new WaitForSeconds(0.8f);
		
		GameObject reload_gl2 = GameObject.FindGameObjectWithTag("reload_part_gl");
		AudioSource sr2 = reload_gl2.GetComponent<AudioSource>();
		sr2.PlayOneShot(Bullets_falls);
	}

}
