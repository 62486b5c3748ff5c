/*
 * Turns a mouse drag on this object into an on or off action for one of several variants, chosen
 * by the bazuka, rhinno, rucniBacac and svetloSpecEff flags. OnMouseDown stores the press point.
 * OnMouseUp normalizes the drag vector and sorts it into right, up, left or down, but only while
 * _rotateSaw.animRun is false. Right and up turn things off or open the knife; left and down turn
 * them on or close it. The rhinno and rucniBacac variants animate the knife. The bazuka variant
 * runs the timed steam and light sequences, and the rest play turnOn or turnOff. Shared state
 * lives in the static _rotateSaw.animacijaOn and _rotateSaw.animRun flags. Each sequence sets
 * animRun while it runs, which locks out further swipes.
 */
using UnityEngine;
using System.Collections;

public class startAnim : MonoBehaviour {

    Vector2 firstPressPos;
    Vector2 secondPressPos;
    Vector2 currentSwipe;

    Quaternion originalLocalRotation;
    Animation anim;

    public bool bazuka;
    public bool rhinno;
    public bool rucniBacac;
    public bool svetloSpecEff;

    /// <summary>
    /// Needed by the bazuka sequences; tocakSteamOff writes to both emitters unconditionally.
    /// </summary>
    public EllipsoidParticleEmitter SteamSpray;
    public EllipsoidParticleEmitter SteamSpray2;

    GameObject Svetlo_GO;
    Animator SvetloAnim;


    AudioSource aud;
    public AudioClip turnOn;

    AudioSource dugmeSvetloSrc;

    Animation NozAnim;

    /// <summary>
    /// Becomes true only at the end of the full StartAllEffects sequence, and tocakSteamOff clears
    /// it at once.
    /// </summary>
    public static bool readyToFire;

    /// <summary>
    /// Static, so every instance shares the open state; Start resets it to false.
    /// </summary>
    public static bool nozOtvoren = false;



    void OnEnable()
    {
        if (bazuka && _rotateSaw.animRun)
        {
            if (_rotateSaw.animacijaOn)
            {
                tocakSteamOn();
            } 
            else
            {
                tocakSteamOff();
            }
        }
   
    }

    IEnumerator CheckPitch()
    {

        yield return new WaitForSeconds(0.05f);

        aud = GameObject.Find("noz").GetComponent<AudioSource>();

        aud.pitch = Time.timeScale;

        if (Time.timeScale < 0.5f)
        { 
            aud.pitch = 0.5f;
        }

    }




	
	void Start () 
    {
        nozOtvoren = false;
        anim = GetComponent<Animation>();

        if (rhinno || rucniBacac)
        {

            // Expects the knife Animation two levels up the hierarchy, and an object named "noz"
            // with an AudioSource.
            NozAnim = transform.parent.parent.GetComponent<Animation>();
            aud = GameObject.Find("noz").GetComponent<AudioSource>();
            aud.pitch = 1f;
        }

        if (bazuka)
        {
            // bazuka needs an object named "svetlo" for the button sound; svetloSpecEff needs the
            // same object's Animator.
            dugmeSvetloSrc = GameObject.Find("svetlo").GetComponent<AudioSource>();
        }

        if(svetloSpecEff)
        {

            Svetlo_GO = GameObject.Find("svetlo");


            SvetloAnim = Svetlo_GO.GetComponent<Animator>();



        }
        
	}


    void OnMouseDown()
    {
        firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
    }


    /// <summary>
    /// Plays KnifeOff backwards, starting at its end with speed -1, so opening reuses the closing
    /// clip. If the knife is already open, it only plays the sound at a higher pitch.
    /// </summary>
    public void OtvoriNoz()
    {
        if (!nozOtvoren)
        {
            // The lock is set before anything plays, so swipes are ignored until animRunFalse
            // clears it.
            _rotateSaw.animRun = true;
            NozAnim["KnifeOff"].normalizedTime = 1;
            NozAnim["KnifeOff"].speed = -1;

            NozAnim.CrossFade("KnifeOff");

            anim.Play("turnOn");
            aud.pitch = 0.85f;

            aud.Play();
            nozOtvoren = true;
            StartCoroutine(animRunFalse());
        }
        else
        {
            Debug.Log("Noz Otvoren");
            aud.pitch = 1.3f;
            aud.Play();
        }
        

    }


    /// <summary>
    /// Plays KnifeOff forwards from its start; it mirrors OtvoriNoz in state and lock handling.
    /// </summary>
    public void ZatvoriNoz()
    {
        if (nozOtvoren)
        {
            _rotateSaw.animRun = true;
            NozAnim["KnifeOff"].normalizedTime = 0;
            NozAnim["KnifeOff"].speed = 1;

            NozAnim.CrossFade("KnifeOff");

            anim.Play("turnOff");
            aud.pitch = 1.15f;
        
            aud.Play();
            nozOtvoren = false;
            StartCoroutine(animRunFalse());

        }
        else
        {
            Debug.Log("Noz Zatvoren");
            aud.pitch = 1.3f;
            aud.Play();
        
        }
       
    }

    /// <summary>
    /// A fixed 1.55 s lock covers both knife directions.
    /// </summary>
    IEnumerator animRunFalse()
    {
        yield return new WaitForSeconds(1.55f);
        _rotateSaw.animRun = false;
    }




    void OnMouseUp()
    {

        // The drag vector is normalized, so only its direction matters. A zero-length click stays
        // at zero and matches no branch, because every test uses a strict sign comparison.
        secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
        currentSwipe.Normalize();

// Example: a drag of (100, 30) normalizes to about (0.96, 0.29), which is right, since x > 0 and
// |y| < 0.76. A drag of (50, 100) gives about (0.45, 0.89), which is up. A unit vector with |x|
// between 0.6 and about 0.65 matches neither test.
if (!_rotateSaw.animRun)
{
        //OPEN 
        if (currentSwipe.x > 0 && currentSwipe.y > -0.76f && currentSwipe.y < 0.76f)
        {


            if (rhinno || rucniBacac)
            {
                    OtvoriNoz();
            }


            else if (_rotateSaw.animacijaOn)
            {
               _rotateSaw.animRun = true;
                if (bazuka)
                {
                    tocakSteamOff();
                    dugmeSvetloSrc.Play();
                }
                else
                {
                    anim.Play("turnOff");
                    _rotateSaw.animacijaOn = false;
                }

			}

		}


        // An upward swipe repeats the right-swipe off action, but rhinno is excluded, while
        // rucniBacac reaches the animacijaOn check.
        if(currentSwipe.y > 0 && currentSwipe.x > -0.6f && currentSwipe.x < 0.6f)
        {
            if(rhinno)
            {
                //NE
            }
            else if (_rotateSaw.animacijaOn)
            {
              _rotateSaw.animRun = true;
                if (bazuka)
                {
                    tocakSteamOff();
                    dugmeSvetloSrc.Play();
                }
                else
                {
                    anim.Play("turnOff");
                    _rotateSaw.animacijaOn = false;
                }

			}
		}

		//CLOSE
		if (currentSwipe.x < 0 && currentSwipe.y > -0.75f && currentSwipe.y < 0.75f)
        {

            // A left swipe closes the knife, or turns the effect on if it is off.
            if (rhinno || rucniBacac)
            {
                ZatvoriNoz();
            }

            else if (!_rotateSaw.animacijaOn)
            {
              _rotateSaw.animRun = true;
                if (bazuka)
                {
                    tocakSteamOn();
                    dugmeSvetloSrc.Play();
                } else
                {

                    anim.Play("turnOn");
                    _rotateSaw.animacijaOn = true;
                }

			}

		}


        // A downward swipe mirrors the upward one, turning the effect on for every variant except
        // rhinno.
        if (currentSwipe.y < 0 && currentSwipe.x > -0.6f && currentSwipe.x < 0.6f)
        {

            if (rhinno)
            {
                //NO R
            }


            else if (!_rotateSaw.animacijaOn)
            {
                _rotateSaw.animRun = true;
                if (bazuka)
                {
                    tocakSteamOn();
                    dugmeSvetloSrc.Play();
                }
                else
                {
                    anim.Play("turnOn");
                    _rotateSaw.animacijaOn = true;
                }
			}
		}

}
    }


    /// <summary>
    /// Toggles a bazuka variant while no sequence is running, and plays the button sound in both
    /// directions.
    /// </summary>
    public void ReloadBack()
    {


        if (bazuka && !_rotateSaw.animRun)
        {
            dugmeSvetloSrc.Play();
        if (!_rotateSaw.animacijaOn)    //starts the saw
        {
            StartCoroutine(StartAllEffects());
                Debug.Log("Ukljucen eff");
            }
            else
            {
                 tocakSteamOff();
            anim.Play("turnOff");

                Debug.Log("Iskljucen eff");
            }

        }
    }


    public void ReloadFwd()
    {

    }

    public void tocakSteamOn()
    {

        StartCoroutine(StartAllEffects());

    }

    /// <summary>
    /// Timeline: turnOn at 0 s, paliSvetla at 0.9 s, gauge1On sent to "trigger" at 1.4 s,
    /// SteamSpray2 at 1.95 s, SteamSpray at 2.55 s, readyToFire at 3.25 s and unlock at 3.75 s.
    /// </summary>
    IEnumerator StartAllEffects()
    {

        if (!_rotateSaw.animacijaOn)
        {
            Debug.Log("Ukljucen eff");

            // Set before the first yield, so a second call during the sequence fails the guard and
            // does nothing.
            _rotateSaw.animacijaOn = true;
            _rotateSaw.animRun = true;
            Debug.Log("OVDE AKTIVIRAN ANIMRUN   ON");
            anim.Play("turnOn");

            yield return new WaitForSeconds(0.3f);

            yield return new WaitForSeconds(0.6f);

            SvetloAnim.Play("paliSvetla");

            yield return new WaitForSeconds(0.5f);
            GameObject.Find("trigger").SendMessage("gauge1On");


            yield return new WaitForSeconds(0.55f);

            SteamSpray2.emit = true;

            yield return new WaitForSeconds(0.6f);

            SteamSpray.emit = true;

            yield return new WaitForSeconds(0.7f);

            readyToFire = true;
            yield return new WaitForSeconds(0.5f);
            _rotateSaw.animRun = false;

        }
    }




    /// <summary>
    /// Stops everything at once, but keeps animRun set until promeniBool finishes 2.39 s later.
    /// </summary>
    public void tocakSteamOff()
    {
        if (_rotateSaw.animacijaOn)
        { 
        _rotateSaw.animRun = true;
        Debug.Log("OVDE AKTIVIRAN ANIMRUN   OFF");


            readyToFire = false;



            //odmah
            GameObject.Find("tocak").SendMessage("ZaustaviTocak");


            anim.Play("turnOff");
            _rotateSaw.animacijaOn = false;

            SteamSpray.emit = false;
            SteamSpray2.emit = false;
            SvetloAnim.Play("gasiSvetla");

            StartCoroutine(promeniBool());
        }
        
    }

    /// <summary>
    /// Writes the off state again 0.4 s after the stop, then waits 1.99 s more before releasing the
    /// swipe lock.
    /// </summary>
    IEnumerator promeniBool()
    {

        yield return new WaitForSeconds(0.4f);

        _rotateSaw.animacijaOn = false;

        SteamSpray.emit = false;
        SteamSpray2.emit = false;


        yield return new WaitForSeconds(1.99f);

        
        _rotateSaw.animRun = false;

    }

}
