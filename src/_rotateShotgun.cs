/*
 * Spins this object around its local forward axis every LateUpdate at RotationSpeed times the
 * static multiplier mnozilac. It ramps that multiplier and the AudioSource pitch toward 5 when
 * gizmoShotgun.OnceReloaded turns true, and back toward 1 when it turns false. The ramps run as
 * coroutines that step 3.5 units per second, and a ramp stops once a newer ramp overwrites the
 * shared target cilj. mnozilac, called and animRun are static, so every instance shares them.
 * CheckPitch runs on each enable to set the pitch again after a pause or a time-scale change.
 */
using UnityEngine;
using System.Collections;

public class _rotateShotgun : MonoBehaviour
{

    public float RotationSpeed = 1f;
    private Transform OriginTransform;

    private float pitchState;
    public float angle;
    private float timeScale = 1;
    public static float mnozilac = 0;
    private AudioSource audsrc;
    private AudioSource mechanicSrc;
    public static bool animRun = false;

    public bool RucniBacac = false;
    public static bool called = false;
    private float cilj;

    void Awake()
    {
        pitchState = Time.timeScale;
    }

    private void OnEnable()
    {
        if (RucniBacac)
        {
            mechanicSrc = GameObject.Find("Gauge1").GetComponent<AudioSource>();
        }
       
        StartCoroutine(CheckPitch());
    }

    IEnumerator CheckPitch()
    {
        // Waiting for the end of the frame lets Start assign audsrc first when the object is
        // enabled for the first time.
        yield return new WaitForEndOfFrame();

        if (called)
        {

            // In the sped-up state the saved pitch is reused if the time scale has not changed
            // since the last ramp step. Otherwise the pitch is rebuilt from mnozilac, and a
            // changed time scale above 1 leaves the pitch as it is.
            if (timeScale == Time.timeScale)
            {
                audsrc.pitch = pitchState;
            }
            else if (Time.timeScale == 1)
            {
                audsrc.pitch = mnozilac;
            }
            else if (Time.timeScale < 1)
            {
                audsrc.pitch = mnozilac * Time.timeScale;
            }
        }
        else
        {
            audsrc.pitch = Time.timeScale;
        }
        yield return new WaitForSeconds(0.3f);
        animRun = false;
    }

    void Start()
    {
        pitchState = Time.timeScale;
        OriginTransform = GetComponent<Transform>();
        mnozilac = 1f;
        audsrc = GetComponent<AudioSource>();
        audsrc.pitch = 1 * Time.timeScale;
        animRun = false;
    }

    private void SpeedUp(float value)
    {

        if (!animRun && !shotguntrigger.Shooted)
        {
            StartCoroutine(_SpeedUp(value));
        }
    }

    IEnumerator _SpeedUp(float value)
    {
        float val = value;
        cilj = value;
        // The loop also ends when cilj no longer equals val, which happens once a newer ramp
        // starts. At 60 fps each step is about 0.058, so going from 1 to 5 takes about 1.14 s.
        while (mnozilac < val && cilj == val)
        {

            mnozilac = Mathf.MoveTowards(mnozilac, value, 3.5f * Time.deltaTime);
            audsrc.pitch = Mathf.MoveTowards(mnozilac * Time.timeScale, value, 3.5f * Time.deltaTime);
            if (RucniBacac)
            {
                mechanicSrc.volume = Mathf.MoveTowards(mnozilac * Time.timeScale * 0.2f, value, 1f * Time.deltaTime);
            }
            // These two values are what CheckPitch compares against and restores when the object
            // is enabled again.
            pitchState = audsrc.pitch;
            timeScale = Time.timeScale;
            yield return null;
            animRun = false;
        }
    }

    private void SpeedDown(float value)
    {
        if (!animRun)
        {
            StartCoroutine(_SpeedDown(value));
        }
    }

    public void usporiTocak()
    {
       
            animRun = false;
            // Unlike SpeedDown, this clears animRun and starts the ramp without checking any gate.
            StartCoroutine(_SpeedDown(1f));
        Debug.Log("   usporiTocak      PROSAO    1");
        
    }

    public void ubrzajTocak()
    {
        
            animRun = false;
            StartCoroutine(_SpeedUp(5f));
        Debug.Log("   ubrzajTocak      PROSAO    5");
       
    }

    IEnumerator _SpeedDown(float value)
    {
        float val = value;
        cilj = value;
        while (mnozilac > val && cilj == val)
        {

            mnozilac = Mathf.MoveTowards(mnozilac, value, 3.5f * Time.deltaTime);
            audsrc.pitch = Mathf.MoveTowards(mnozilac * Time.timeScale, value, 3.5f * Time.deltaTime);
            if (RucniBacac)
            {
                mechanicSrc.volume = Mathf.MoveTowards(mnozilac * Time.timeScale * 0.15f, value, 1f * Time.deltaTime);
            }
            pitchState = audsrc.pitch;
            timeScale = Time.timeScale;
            yield return null;
            animRun = false;
        }
    }

    public void ProveriRotaciju()
    {
       
    }

    public void LateUpdate()
    {
        if (gizmoShotgun.OnceReloaded)
        {
            // called makes this edge-triggered, so a ramp starts only on the frame OnceReloaded
            // changes.
            if (!called)
            {
                called = true;
                SpeedUp(5f);
                Debug.Log("  SPEED UP");
            }
          }
        else
        {
            if (called)
            {
                called = false;
                SpeedDown(1f);
                Debug.Log("   SLOW DOWN");
            }
        }

        // The spin is RotationSpeed × mnozilac degrees per second; with RotationSpeed 1 it goes
        // from 1 to 5 degrees per second as the ramp runs.
        OriginTransform.Rotate(Vector3.forward, Time.deltaTime * RotationSpeed * mnozilac);


    }
}
