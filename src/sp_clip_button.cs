/*
 * Drives the shotgun's clip either by swipes or by a direct SarzerF call. A press records the
 * start point and, unless naKlik is set, animates the clip button. The release measures the
 * normalized swipe and chooses to insert or remove the clip. The static sp_clip says whether the
 * clip is in. animRun, together with DragObject.animRun, blocks new gate moves until the 0.15 s
 * coroutines clipGoreTrue and clipDoleTrue settle the state. Removing the clip may also call
 * main_init.SarzerReklama once the shot counter is high enough, and each move plays its sound on
 * the clip's AudioSource.
 */
using UnityEngine;
using System.Collections;

public class sp_clip_button : MonoBehaviour
{
	public static  bool prstDole = false;




	Vector2 firstPressPos;
	Vector2 secondPressPos;
	Vector2 currentSwipe;
	Quaternion originalLocalRotation;

	public bool OnClick = false;
	public bool naKlik = false;
	public bool clipButton;
	public static bool sp_clip = false;

	public AudioClip clip_in;
	public AudioClip clip_out;
	public AudioClip cant;

	private GameObject clip_go;
	private Animation gateAnim;
	private Animation anim2;
	private AudioSource sr2;



	void Start ()
	{
		// Each start assumes the clip is inserted.
		sp_clip = true;


		clip_go = GameObject.Find ("clip");
		gateAnim = clip_go.GetComponent<Animation> ();
		sr2 = clip_go.GetComponent<AudioSource> ();

		// anim2 is assigned only when clipButton is set; clip_r and clip_l use it, and every
		// caller of theirs checks clipButton first.
		if (clipButton) {
			var clip_go2 = GameObject.Find ("clip_button");
			anim2 = clip_go2.GetComponent<Animation> ();
		}
	}

    private void GateOpen()
    {

        gateAnim["gateDown"].normalizedTime = 0; //reset animation
        gateAnim["gateDown"].speed = 1;
        gateAnim.Play("gateDown");

    }

    private void GateClosed()
    {

        // Closing plays the same gateDown clip backwards: starting at its end (1) with speed -1
        // runs it back to the start.
        gateAnim["gateDown"].normalizedTime = 1; //reset animation
        gateAnim["gateDown"].speed = -1;
        gateAnim.Play("gateDown");

    }

    private void clip_r()
    {

        anim2["clipButAn"].normalizedTime = 0; //reset animation
        anim2["clipButAn"].speed = 1;
        anim2.CrossFade("clipButAn");

    }

    private void clip_l()
    {

        anim2["clipButAn"].normalizedTime = 1; //reset animation
        anim2["clipButAn"].speed = -1;
        anim2.CrossFade("clipButAn");

    }

	void OnMouseDown ()
	{


		if (naKlik) {
			Debug.Log ("             POZVAN NA DUGME SARZERA     ");
		} else {


			if (GameObject.Find ("clip_button") != null) {
				if (clipButton && sp_clip) {
					clip_r ();
					dugmeKlik = true;
					Debug.Log ("clip_r");
				}
			}


			firstPressPos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
		}
		prstDole = true;
	}

    void OnMouseUp()
    {
		CallMouseUp ();
      


    }



	public void PozReklamu ()
	{

		// The limit scales with the tube size; if max_bullets were 8, SarzerReklama would be
		// called once sp_trigger.P reaches 32, and P then restarts at 0.
		if (sp_trigger.P >= spas_bullets.max_bullets * 4)
		{
			main_init.SarzerReklama ();
			sp_trigger.P = 0;
		}


	}

    private void SarzerGore()
    {

		// Inserting needs both animation flags clear and the clip out; clipGoreTrue then marks it
		// in and releases animRun 0.15 s later.
		if (!animRun && !DragObject.animRun && sp_clip == false)
        {
			

            GateClosed();
            animRun = true;
            sr2.PlayOneShot(clip_in);

            StartCoroutine(clipGoreTrue());

            Debug.Log("SarzerGoreDoPola je  odradjen");
        }

    }

    private void SarzerDole()
    {
		// Removal does not test sp_clip itself; both callers check it before calling.
		if (!animRun && !DragObject.animRun) {
			StartCoroutine (clipDoleTrue ());
			GateOpen ();


			PozReklamu ();

			var go = GameObject.Find ("spas_gui_bullets");
			spas_bullets tc = go.GetComponent<spas_bullets> ();


			sr2.PlayOneShot (clip_out);

			Debug.Log ("   SarzerDole je  odradjen");


			if (GameObject.Find ("ShakePhone(Clone)") != null) {

				GameObject ShakePhone = GameObject.Find ("ShakePhone(Clone)");
				Destroy (ShakePhone);


			}


		}


		




    }






    public void CallMouseUp()
    {
        prstDole = false;


        // OnClick is set by SarzerF, so the next release only clears it instead of reading a
        // swipe.
        if (!OnClick)
        {

			
            secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);


            // Example: a press at (100,100) released at (110,200) gives (10,100), normalized to
            // about (0.0995, 0.995); y > 0 and |x| < 0.85, so it counts as an up swipe.
            currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
            currentSwipe.Normalize();

            // Four separate direction tests follow: up and left insert, down and right remove. No
            // swipe can pass two of them, so each release starts VratiDugme three or four times,
            // and four times for a zero-length tap.
            if (currentSwipe.y > 0 && currentSwipe.x > -0.85f && currentSwipe.x < 0.85f)
            {


				if(sp_clip == false) {
					SarzerGore();
					// If SarzerGore was skipped because a move is already running, that move's
					// coroutine still clears animRun.
					if (!DragObject.animRun) animRun = true;
				}

				else {

					sr2.PlayOneShot (cant);
				}



            }


            else
            {


				StartCoroutine(VratiDugme());
            }





            if (currentSwipe.y < 0 && currentSwipe.x > -0.85f && currentSwipe.x < 0.85f)
            {

                if (sp_clip) {
					SarzerDole ();
					if (!DragObject.animRun) animRun = true;
				} else {
					sr2.PlayOneShot (cant);
					
				}
            


            }

            else
            {
             
				StartCoroutine(VratiDugme());
            }


            // Horizontal tests use a narrower band: a 45° swipe (0.707, 0.707) fails this test,
            // since |y| is not under 0.5, but passes the up test, since |x| < 0.85.
            if (currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
            {

                if (sp_clip) {
					SarzerDole ();
					if (!DragObject.animRun) animRun = true;
				} else {
					sr2.PlayOneShot (cant);

				}




            }


            else
            {
         
				StartCoroutine(VratiDugme());
            }






            if (currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
            {

				if(sp_clip == false) {
					SarzerGore();
					if (!DragObject.animRun) animRun = true;
				}

				else {

					sr2.PlayOneShot (cant);
				}



            }
         


            else
            {
            
				StartCoroutine(VratiDugme());
            }



        }
        else
        {

			OnClick = false;
            


        }
    }






    public void SarzerF()
    {
       
			
		// OnClick is set first so the next CallMouseUp only clears it.
		OnClick = true;

		if (!animRun && !DragObject.animRun) {



			if (GameObject.Find ("clip_button") != null) {
				if (clipButton && sp_clip) {
					clip_r ();
					dugmeKlik = true;
					Debug.Log ("clip_r");
				}
			}


			// Here sp_clip flips at once, ahead of the 0.15 s coroutine that later writes the same
			// value.
			if (sp_clip == false) {
				SarzerGore ();
				sp_clip = true;
			} else {
				SarzerDole ();
				sp_clip = false;
			}
		}
    }


    IEnumerator VratiDugme()
    {
        yield return new WaitForSeconds(0.05f);


		// The button is returned only while no gate move runs; clipGoreTrue returns it itself
		// after an insert started with dugmeKlik.
		if (clipButton && !animRun) {
			clip_l ();
			Debug.Log ("clip_L");
		}
    }

	bool dugmeKlik;
	bool animRun;

	IEnumerator clipGoreTrue()
    {
        yield return new WaitForSeconds(0.15f);
        sp_clip = true;
        animRun = false;

        if (dugmeKlik)
        {
            dugmeKlik = false;
			if (clipButton) {
				clip_l ();
				Debug.Log ("clip_L");
			}

        }

    }

    IEnumerator clipDoleTrue()
    {
        yield return new WaitForSeconds(0.15f);
        sp_clip = false;
        animRun = false;


    }


}
