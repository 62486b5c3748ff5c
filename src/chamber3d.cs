/*
 * Turns this object about its X axis toward an angle taken from the shared index
 * guncontrol.metakid, and lets mouse presses, releases and downward swipes step that index or spin
 * it in 60-unit steps. Which branch a press takes depends on the singleShot mode and on static
 * flags in lockSC and backtriger. The spin coroutines keep stepping while the static spinTap stays
 * true, so a later press that toggles it off ends them early. After most changes, check reads the
 * index and sets the static Popunjeno from the matching guncontrol slot state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class chamber3d : MonoBehaviour
{
    private Vector2 firstPressPos;
    private Vector2 secondPressPos;
    private Vector2 currentSwipe ;
    private Quaternion originalLocalRotation;
    /// <summary>
    /// Fraction of the remaining angle that RotateBure's Slerp covers each frame; it is shared by
    /// all instances and set to 0.3 by Start and by both spin coroutines.
    /// </summary>
    public static float rotateFloat;
    public AudioSource BurenceZat;
    public AudioSource Spin1;
    public AudioSource Spin2;
    public AudioSource Off;
    /// <summary>
    /// Each unlocked press toggles this flag. The spin loops step only while it is true, and a spin
    /// that runs all its steps clears it.
    /// </summary>
    public static bool spinTap;
    /// <summary>
    /// Set by check to true when the slot for the current index has a nonzero state; it keeps its
    /// old value when the index is not one of the six mapped values.
    /// </summary>
    public static bool Popunjeno = false;
    /// <summary>
    /// True from OnMouseDown until OnMouseUp on this object's collider.
    /// </summary>
    public static bool prstDole;
    /// <summary>
    /// Selects the stepping and swipe-to-spin behaviour instead of dragbarell spins and the
    /// lock-open sequence.
    /// </summary>
    public bool singleShot;
    private float rotateBure;

    // Start is called before the first frame update
    void Start()
    {
        // Statics outlive the instance, so each new chamber object resets them here.
        prstDole = false;
        rotateFloat = 0.3f;
        spinTap = false;
        Popunjeno = false;
    }
 
    // Update is called once per frame
    void Update()
    {
        // 300 / 5 is integer division and gives 60, so the target angle is metakid minus 60
        // degrees; for example, metakid 90 aims at 30 degrees.
        rotateBure = guncontrol.metakid - 300 / 5;
        // The rotation stays where it is while RecoilOn is set.
        if(!trigerscript.RecoilOn)
        RotateBure();
    }

    public void RotateBure()
    {
        Quaternion target1 = Quaternion.AngleAxis(rotateBure, Vector3.right);
        // Slerping by a fixed fraction each frame approaches the target without a fixed end time,
        // so the easing speed depends on frame rate.
        transform.rotation = Quaternion.Slerp(transform.rotation, target1, rotateFloat);
    }

    private void OnMouseUp()   
    {
        prstDole = false;
        if (singleShot)
        {
            secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
            // A release with no movement normalizes to zero, which fails the y < 0 test, so a
            // plain tap starts no spin.
            currentSwipe.Normalize();

            // Only a mostly downward drag passes: with |x| under 0.9 on the unit vector, the drag
            // lies within about 64 degrees of straight down.
            if (currentSwipe.y < 0 && currentSwipe.x > -0.9f && currentSwipe.x < 0.9f)
            {
                StartCoroutine("dragbarell2");
            }
            ProveriMesto();
        }
    }
       

    public void ProveriMesto()
    {
        // check waits 0.02 s before it reads anything, so Popunjeno changes a moment after the
        // call.
        StartCoroutine(check());
    }

    IEnumerator check()
    {
        yield return new WaitForSeconds(0.02f);
        // The six index values map to slots shifted by one: 30 reads bullet2State, 90 reads
        // bullet3State, and so on, until 330 wraps back to bullet1State.
        if (guncontrol.metakid == 30)
        {
            if (guncontrol.bullet2State == 0)
            {
                Popunjeno = false;
            }
            else
            {
                Popunjeno = true;
            }
        }
        else if (guncontrol.metakid == 90)
        {
            if (guncontrol.bullet3State == 0)
            {
                Popunjeno = false;
            }
            else
            {
                Popunjeno = true;
            }
        }
        else if (guncontrol.metakid == 150)
        {
            if (guncontrol.bullet4State == 0)
            {
                Popunjeno = false;
            }
            else
            {
                Popunjeno = true;
            }
        }
        else if (guncontrol.metakid == 210)
        {
            if (guncontrol.bullet5State == 0)
            {
                Popunjeno = false;
            }
            else
            {
                Popunjeno = true;
            }
        }
        else if (guncontrol.metakid == 270)
        {
            if (guncontrol.bullet6State == 0)
            {
                Popunjeno = false;
            }
            else
            {
                Popunjeno = true;
            }
        }
        else if (guncontrol.metakid == 330)
        {
            if (guncontrol.bullet1State == 0)
            {
                Popunjeno = false;
            }
            else
            {
                Popunjeno = true;
            }
        }
    }

    private void OnMouseDown() //DETEKCIJA IZVLACEJNA ZA CAVKU i zatezanje
    {
        if (singleShot)
        {
            firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }

        prstDole = true;
        if (!lockSC.locktrig)
        {
            spinTap = !spinTap;
            if (!singleShot)
                StartCoroutine("dragbarell");
            else if (backtriger.halfcock)
            {
                // Steps back one position and wraps: 90 becomes 30, and 30 becomes 330.
                if (guncontrol.metakid <= 30)
                {
                    guncontrol.metakid = 330;
                    Spin2.Play();
                }
                else
                {
                    guncontrol.metakid -= 60;
                    Spin2.Play();
                }
            }
            else
            {
                Off.Play();
            }
        }
        else if (lockSC.locktrig)
        {
            if (!singleShot)
            {

                // The objects named chamber, Gauge and otvarac are looked up by name on each
                // press. The gauge animation and the _rotateRev settings apply only when
                // brojacmetkova is above zero.
                GameObject.Find("chamber").GetComponent<Animator>().Play("chamberBack");
                Debug.Log("Podignuto BURE");
                if (guncontrol.brojacmetkova > 0)
                {
                    GameObject.Find("Gauge").GetComponent<Animator>().Play("gaugeOn");
                    if (main_init.buildPressed){
                        _rotateRev.mnozilac = 0.97f;
                        _rotateRev.animReady = true;
                        Debug.Log("SPEED UP PROSAO");
                        Debug.Log(" INVERSE ANIM ");
                    }
                }
                BurenceZat.Play();
                lockSC.locktrig =  false;
                // Moves the index forward one 60-unit position as the lock opens.
                guncontrol.metakid += 60;
                if (lockSC.rotate)
                {
                    lockSC.rotate = false;
                    GameObject.Find("otvarac").GetComponent<Animator>().Play("lockrotatestop");
                }
            }
            else if (backtriger.halfcock)
            {
                if (guncontrol.metakid <= 30)
                {
                    guncontrol.metakid = 330;
                    Spin2.Play();
                }
                else
                {
                    guncontrol.metakid -= 60;
                    Spin2.Play();
                }
            }
            else if (backtriger.cock)
            {
                // At full cock a press only arms spinTap; the spin itself begins when a downward
                // swipe in OnMouseUp starts dragbarell2.
                Spin1.Play();
                spinTap = true;
            }
            else
            {
                // The raised pitch stays on BurenceZat for later plays, since nothing in this
                // class sets it back.
                BurenceZat.pitch = 1.3f;
                BurenceZat.Play();
            }
        }
        // Runs on every press, after whichever branch changed the index.
        ProveriMesto();
    }

    IEnumerator dragbarell2()
    {
        rotateFloat = 0.3f;
        // Integer Random.Range leaves out the upper bound, so rnd is 1 to 5 and the loop runs 9 to
        // 13 steps; for example, rnd 3 gives 11 steps of 0.09 s each.
        int rnd = Random.Range(1, 6);
        if (backtriger.halfcock == true)
        {
            for (int i = rnd; i < 14; i++)
            {
                if (spinTap)
                {
                    // Spin1 restarts only after it has finished, so the clip is not cut off on
                    // every step.
                    if (!Spin1.isPlaying)
                    {
                        Spin1.Play();
                        vib();
                    }
                    if (guncontrol.metakid <= 30)
                    {
                        guncontrol.metakid = 330;
                    }
                    else
                    {
                        guncontrol.metakid -= 60;
                    }
                    yield return new WaitForSeconds(0.09f);
                }
                else
                    break;
                // Reached only when every step ran; a break caused by a cleared spinTap skips this
                // check.
                if (i == 13)
                {
                    spinTap = false;
                    ProveriMesto();
                }
            }
        }
        else if (backtriger.cock == true)
        {
            for (int i = rnd; i < 14; i++)
            {
                if (spinTap)
                {
                    if (!Spin1.isPlaying)
                    {
                        Spin1.Play();
                        vib();
                    }
                    // At full cock the wrap goes from 60 or below to 360, so 90 steps to 30, then
                    // 360, then 300. Values such as 360 and 300 are not among check's six, so
                    // Popunjeno keeps its earlier value there.
                    if (guncontrol.metakid <= 60)
                    {
                        guncontrol.metakid = 360;
                    }
                    else
                    {
                        guncontrol.metakid -= 60;
                    }
                    yield return new WaitForSeconds(0.09f);
                }
                else
                    break;

                if (i == 13)
                {
                    spinTap = false;
                    ProveriMesto();
                }
            }
        }
    }

    IEnumerator dragbarell()
    {
        rotateFloat = 0.3f;
        // rnd is 1 to 5 here too, giving 19 to 23 steps of 0.061 s when backtrig1 is clear.
        int rnd = Random.Range(1, 6);
        // When backtrig1 is set, the else branch spins longer and faster: 31 to 35 steps of 0.04
        // s, with Spin2 restarted on every step.
        if (!backtriger.backtrig1)
        {
            for (int i = rnd; i < 24; i++)
            {
                if (spinTap)
                {
                    if (!Spin1.isPlaying)
                    {
                        Spin1.Play();
                        vib();
                    }
                    if (guncontrol.metakid <= 60)
                    {
                        guncontrol.metakid = 360;
                    }
                    else
                    {
                        guncontrol.metakid -= 60;
                    }
                    yield return new WaitForSeconds(0.061f);
                }
                else
                    break;

                // Finishing clears spinTap, but no check follows here; the ProveriMesto called at
                // the end of OnMouseDown fires 0.02 s into the spin.
                if (i == 23)
                {
                    spinTap = false;
                }
            }
        }
        else
            for (int i = rnd; i < 36; i++)
            {
                if (spinTap)
                {
                    Spin2.Play();
                    vib();
                    if (guncontrol.metakid <= 60)
                    {
                        guncontrol.metakid = 360;
                    }
                    else
                    {
                        guncontrol.metakid -= 60;
                    }
                    yield return new WaitForSeconds(0.04f);
                }
                else
                    break;

                if (i == 35)
                {
                    spinTap = false;
                }
            }
    }

    /// <summary>
    /// Only writes a debug log line; each spin step that plays a spin sound calls it.
    /// </summary>
    public void vib()
    {
        Debug.Log("vibCH2");
    }
}
