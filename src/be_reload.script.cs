/*
 * Pulls the slide back when the mouse is pressed and returns it when released, and shows or hides
 * the chambered-round sprite from bereta_bullets.Bullets_Be. be_reloaded marks the slide as held
 * back and be_OnceReloaded marks a round as chambered; the trigger, clip and bullet scripts also
 * read or clear these static flags. When a round is already chambered, a pull ejects it: the count
 * drops by one, a particle is emitted after 0.13 s, and a falling-bullets sound plays after 0.8 s.
 */
using UnityEngine;
using System.Collections;

public class be_reload_script : MonoBehaviour {
	
	public static bool be_reloaded = false;
	public static bool be_OnceReloaded;
        
        public AudioClip Gun_Reload_Back;
        public AudioClip Gun_Reload_Fwd;
        public AudioClip Locked;
        public AudioClip Bullets_falls;

		/// <summary>
		/// Found by name in Start. MetakAnim emits one particle from it.
		/// </summary>
		private GameObject MetakEff;

		void Start()
        {
           be_reloaded = false;
           be_OnceReloaded = false;
		   
		   MetakEff = GameObject.Find("Meci");
        }

	void OnMouseDown(){

		// The reload part is found by tag, while the back trigger is found by name.
		GameObject be_go = GameObject.FindGameObjectWithTag("be_reload_part");
		Animation be = be_go.GetComponent<Animation>();

		AudioSource sr = be_go.GetComponent<AudioSource>();

        GameObject back_trigger_go = GameObject.Find("be_004_back_trigger");
        Animation back_trigger_an = back_trigger_go.GetComponent<Animation>();
		
		// shakeRotate is only changed when the slide was not already held back.
		if (!be_reloaded)
                {
                     shakeRotate.rotateFloat = 0.11f;
                     shakeRotate.rotate = 2.0f;
                }

        // Ejection path: it needs a chambered round and a count of at least 1.
        if (be_OnceReloaded && bereta_bullets.Bullets_Be >= 1 )
            {
			
			
            be.Play("be_reload_part_back");
            sr.PlayOneShot(Gun_Reload_Back);
            be_reloaded = true;
                // The count is read before dec_bulets_be below, so a value of 1 here becomes 0
                // after the ejection.
                if (bereta_bullets.Bullets_Be <= 1)
                {
                    BulletOff();
                }
                else
                {
                    BulletOn();
                }
                StartCoroutine("WaitCaure");

           

            GameObject itemGO = GameObject.Find("bereta_gui_bullets");
            bereta_bullets bullets_be = itemGO.GetComponent<bereta_bullets>();
            bullets_be.dec_bulets_be();

			
			
			StartCoroutine(Bullets());
			
			
			// Cocks the back trigger by message if it is forward, and updates
			// be_back_trigger.be_trigger so that script's click toggle stays in step.
			if (!be_back_trigger.be_trigger)
                    {
				   
                         GameObject.Find("be_004_back_trigger").SendMessage("b_trig_back");
                        be_back_trigger.be_trigger = true;
						
                    }
        }

			// The ejection block above sets be_reloaded, so this block runs only on a pull that
			// did not eject.
			if (!be_reloaded)
                {
				
				
				
                be.Play("be_reload_part_back");
                sr.PlayOneShot(Gun_Reload_Back);
                be_reloaded = true;

                if (!be_back_trigger.be_trigger)
				 {
				   
                         GameObject.Find("be_004_back_trigger").SendMessage("b_trig_back");
                        be_back_trigger.be_trigger = true;
				 }
				
				// The first pull with the magazine in marks a round as chambered, replaying the
				// back animation and sound that were started just above.
				if (!be_OnceReloaded && be_clip_script.be_click)
				{
                         be_reloaded = true;
                         be_OnceReloaded = true;


                        be.Play("be_reload_part_back");
                        sr.PlayOneShot(Gun_Reload_Back);

                    if (!be_back_trigger.be_trigger)
                    {
                         GameObject.Find("be_004_back_trigger").SendMessage("b_trig_back");
                        be_back_trigger.be_trigger = true;
                    }

                }

                }

				
				
            // Runs only when the slide is held back, no round is marked chambered and the count is
            // at least 1. It sends the slide straight forward and marks a round chambered on the
            // same click. Setting be_OnceReloaded at the step above keeps this block from running
            // right after a first pull.
            if (!be_OnceReloaded && bereta_bullets.Bullets_Be >= 1 && be_reloaded==true)
            {

			
			
	            be.Play("be_reload_part_fwd");
                sr.PlayOneShot(Gun_Reload_Fwd);
				be_reloaded = false;
				
		        be_OnceReloaded = true;
               
                    if (bereta_bullets.Bullets_Be < 1)
                    {
                        BulletOff();

                    }
                    else
                    {
                        BulletOn();
                    }
			
			}
	}

	/// <summary>
	/// Resets shakeRotate and, if the slide is held back, plays it forward and clears be_reloaded.
	/// </summary>
	void OnMouseUp ()
        {
			shakeRotate.rotateFloat = 0.16f;
            shakeRotate.rotate = 0.0f;

        GameObject be_go = GameObject.FindGameObjectWithTag("be_reload_part");
		Animation be = be_go.GetComponent<Animation>();

		AudioSource sr = be_go.GetComponent<AudioSource>();
		if(be_reloaded)
		{
		be.Play("be_reload_part_fwd");
                sr.PlayOneShot(Gun_Reload_Fwd);
				be_reloaded = false;
		}
	
	
	
	
	
	
	
	
	if (be_reloaded && bereta_bullets.Bullets_Be >= 1 )
            {
			
			
			
			be_reloaded = false;
		
		
			
                sr.PlayOneShot(Gun_Reload_Fwd);
			}




				// The sprite follows the count: it is shown for 1 or more and hidden at 0.
				if (bereta_bullets.Bullets_Be < 1)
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
	/// After 0.13 s, hides the sprite and emits the particle. After a further 0.1 s, it shows the
	/// sprite again only if a round is still chambered and the count is at least 1.
	/// </summary>
	IEnumerator WaitCaure(){

		  yield return new WaitForSeconds(0.13f);
		 
		  
		   BulletOff();
		   
		   
		   MetakAnim();
		   
		   yield return new WaitForSeconds(0.1f);

        if(be_OnceReloaded)
        {

        if (bereta_bullets.Bullets_Be < 1)
                {
                    BulletOff();
                    
                }
                else
                {
                    BulletOn();
                    
                }
        }
       
	}
	


	/// <summary>
	/// After 0.8 s, plays Bullets_falls on the reload part's AudioSource, which is looked up again
	/// by tag.
	/// </summary>
	IEnumerator Bullets(){
		
		
		yield return new WaitForSeconds(0.8f);
		
		
		
		
		GameObject reload_be2 = GameObject.FindGameObjectWithTag("be_reload_part");
		AudioSource sr2 = reload_be2.GetComponent<AudioSource>();
		
		
		sr2.PlayOneShot(Bullets_falls);
		
		
		
		
	}
	


}
