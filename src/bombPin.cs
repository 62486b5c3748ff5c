/*
 * Drives a draggable bomb pin. While the pin is not activated, a drag moves it only sideways, and
 * pulling it to 0.95 × XlockMax or beyond activates it. Releasing it while activated, or pressing
 * the button handled by DodajMoon, starts startExpl. That plays the lever and gauge animations and
 * hands off to ticking, which counts down six ticks, shows the explosion camera, then puts the pin
 * back and calls ResetBomb. The static flags aktivirana, ubrzaj and animRun are shared with other
 * scripts. buildOnOff shows or hides the two build objects according to main_init.buildPressed and
 * locks the build_btn toggle while they animate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Class, Koji omogucava desktop osig i ruku.
/// </summary>
public class bombPin : MonoBehaviour {

    /// <summary>
    /// Promeljive za x koordinatu, koja omogucava pokret osigu.
    /// </summary>
    public float XlockMin, XlockMax;
    /// <summary>
    /// Promeljive za vektore
    /// </summary>
    private Vector3 screenPoint;
    /// <summary>
    /// Gap between the pin's local position and the pointer's world point at press time, added back
    /// on every drag so the pin keeps its grab point.
    /// </summary>
    private Vector3 offset;
    /// <summary>
    /// Used as the screen y while dragging an unactivated pin, which pins vertical movement to one
    /// screen row; OnMouseDown sets it to 0.
    /// </summary>
    private float lockedYPosition;
    /// <summary>
    /// Objekat, koji ima eksplozije.
    /// </summary>
    private GameObject ExplosionEff;
    /// <summary>
    /// Animatori, animatori collidera, animatori se koriste za desktop osig i ruku.
    /// </summary>
    private Animator pinAnim;
    /// <summary>
    /// Audio clips
    /// </summary>
    public AudioClip pinSnd1, tickSnd, explosionSnd, off, ruckaSnd;
    /// <summary>
    /// AudioSource
    /// </summary>
    private AudioSource aud;
    /// <summary>
    /// automatski proces koji se desi
    /// </summary>
    private bool prstDole;
    /// <summary>
    /// Animatori, animatori collidera, animatori se koriste za desktop osig i ruku.
    /// </summary>
    private Animator ruckaAnim, gaugeAnim;
    private Animation strujaAnim;
    /// <summary>
    /// kontejner koji je gameObject, koji ce se aktivirati u sceni
    /// </summary>
    public  GameObject buildGO1, buildGO2;
    /// <summary>
    /// Animacija, koja se
    /// </summary>
    private Animation build1Anim, build2Anim;
    /// <summary>
    /// Audio clips
    /// </summary>
    public AudioClip buildGO1Snd, buildGO2Snd, buildGORevSnd, buildGORevSnd2;
    /// <summary>
    /// odbrojavanje pre eksplozije
    /// </summary>
    private int otkucaj; 
    /// <summary>
    /// ticking counts otkucaj up to brojOtkucaja, and ResetBomb sets them back to 0 and 6.
    /// </summary>
    private int brojOtkucaja = 6;
    /// <summary>
    /// bool za promenu build-a u LW - u, koji ce dobiti specijan vremenski period za blow/unblew izmedju.
    /// </summary>
    private bool prviUlaz = true;
    /// <summary>
    /// Produziti animaciju za onoliko sekundi
    /// </summary>
    public float animRun1Last = 1.1f, animRun2Last = 0.68f;
    public float cekajZvuk1Intro = 0.7f, 
                    cekajZvuk2Intro = 0.5f, 
                    cekajZvuk1Outro = 0.1f, 
                    cekajZvuk2Outro = 0.5f;
    /// <summary>
    /// static bool, koji ce pustiti ovaj script nasilno da procita, tj. otkine osig i podigne ruku 
    /// </summary>
    public static bool aktivirana;
    private bool klikNaDugme;
    public static bool ubrzaj;

    private float nextFire;
    private bool pucao;
    private float zPos;
    /// <summary>
    /// Set while an explosion sequence runs; startExpl then only plays the off sound, and OnEnable
    /// restarts the sequence if it is still set.
    /// </summary>
    static public bool animRun = false;
    private bool isOn = true;
   
    private Camera cameraExpl;
    public float fireRate = 0.12f;

    void OnEnable()
    {
        pinAnim = GetComponent<Animator>();
        StartCoroutine(CheckPitch());
        if (main_init.animRun)
        {
            buildOnOff();
        }
        if (animRun)
        {  
           // Enabling during a running sequence clears the flag, resets the bomb and starts a new
           // explosion sequence with the pin under physics.
           animRun = false;
           GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "1/1";
            GetComponent<Rigidbody>().isKinematic = false;
            pinAnim.enabled = false;
            ResetBomb();
            StartCoroutine(startExpl());
        }
        klikNaDugme = false;
    }


    IEnumerator CheckPitch()
    {
        yield return new WaitForSeconds(0.05f);

        aud = GetComponent<AudioSource>();
        aud.pitch = Time.timeScale;

        // Pitch follows the time scale but never drops below 0.4; for example, a time scale of
        // 0.25 gives pitch 0.4.
        if (Time.timeScale < 0.4f)
        {
            aud.pitch = 0.4f;
        }

        yield return new WaitForEndOfFrame();

        // The pin is moved either by its animator (kinematic body) or by physics while an
        // explosion runs, never both.
        if(!animRun)
        {
            pinAnim.enabled = true;
            GetComponent<Rigidbody>().isKinematic = true;
        }
        else
        {
            GetComponent<Rigidbody>().isKinematic = false;
            pinAnim.enabled = false;
        }
    }

    void Start()
    {
        StartCoroutine(_Uspori());
        pinAnim = GetComponent<Animator>();
        aud = GetComponent<AudioSource>();
        ruckaAnim = GameObject.Find("Rucka").GetComponent<Animator>();
        gaugeAnim = GameObject.Find("Gauge").GetComponent<Animator>();
        strujaAnim = GameObject.Find("Struja").GetComponent<Animation>();
        build1Anim = buildGO1.GetComponent<Animation>();
        build2Anim = buildGO2.GetComponent<Animation>();

        prstDole = false;
        aktivirana = false;
        isOn = true;
        animRun = false;
        buildOnOff();
        klikNaDugme = false;
        GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "0/1";
    }

    void OnMouseDown()
    {
        shakeRotate.rotate = 0.25f;
        shakeRotate.rotateFloat = 0.05f;
        prstDole = true;
        pinAnim.enabled = false;
        lockedYPosition = 0f;
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        // Uses the pin's own screen depth so that ScreenToWorldPoint during drags lands at the
        // same distance from the camera.
        offset = gameObject.transform.localPosition - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
    }

    void Update() {
        // Runs after every drag step and keeps the pin on its rail. When not activated, x is
        // clamped and y and z are zeroed. When activated and held, world x and y are clamped to
        // the range set by ±4 × XlockMax.
        if (!aktivirana) //rotacija kad nije aktivna obrtanje, koji get-uje 
        {
            if (main_init.checkKontrole_b[3]) //bolji extra rotanje od normalnog
            {
                transform.localPosition = new Vector3(Mathf.Clamp(transform.localPosition.x, XlockMax, XlockMin), 0f, 0f);
            }
            else
            {
                transform.localPosition = new Vector3(Mathf.Clamp(transform.localPosition.x, XlockMax, XlockMin), 0f, 0f); 
            }
        }
        else//rotacija kad je aktivna
        {
            if (prstDole)
            {
                transform.position = new Vector3(Mathf.Clamp(transform.position.x, XlockMax * 4f, -XlockMax * 4f),
                                                  Mathf.Clamp(transform.position.y, XlockMax * 4f, -XlockMax * 4f), 0f);
            }
            else
            {
            }
        }
    }

    void OnMouseDrag(){  //desktop osig logika i otkacivanje , koja je premestena u mouse hold.
        prstDole = true;

        if (!aktivirana) {
            // Only the pointer's x is taken here, so the unactivated pin slides horizontally.
            Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, lockedYPosition, screenPoint.z);
            Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
            transform.localPosition = curPosition * 1f;
        }
        else
        {
            Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
            Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
            transform.localPosition = curPosition;
        }

        // isOn stays false after activation, so later drags skip these checks until ResetBomb or a
        // return to the idle spot sets it true again.
        if (isOn)
        {
            if (transform.localPosition.x >= XlockMax * 0.6f && transform.localPosition.x <= -XlockMax * 0.6f &&
                transform.localPosition.y >= XlockMax * 0.6f && transform.localPosition.y <= -XlockMax * 0.5f)
            {
                StartCoroutine(_Uspori());
                aktivirana = false;
                isOn = true;
                Debug.Log(" vraceno na mesto");
            }
            // Example: with XlockMax = -2 the pin activates once its x reaches -1.9 or less, and
            // any larger x keeps it armed and queues _Uspori.
            if (transform.localPosition.x <= XlockMax * 0.95f){
                isOn = false;
                StartCoroutine(_Ubrzaj());
                aktivirana = true;
                aud.PlayOneShot(pinSnd1);
                Debug.Log("Otkacen osig");
            } else{
                isOn = true;
                StartCoroutine(_Uspori());
                aktivirana = false;
                Debug.Log(" Nije Otkacen");
            }
        }
    }

    public void DodajMoon() //Ako stisnes pin sa dugmenicom
    {
        klikNaDugme = true;
        StartCoroutine(startExpl());
    }

    public void PrstGore() //Ako stisnes pin sa dugmenicom
    {
        klikNaDugme = false;
        prstDole = false;
    }

    void OnMouseUp()//rucno otkacivanje
    {
        if (transform.localPosition.x >= XlockMax * 0.7f && transform.localPosition.x <= -XlockMax * 0.7f &&
                transform.localPosition.y >= XlockMax * 0.6f && transform.localPosition.y <= -XlockMax * 0.5f)
        {
            StartCoroutine(_Uspori());
            aktivirana = false;
            isOn = true;
            Debug.Log(" vraceno na mesto");
        }
        // An activated pin on release starts the countdown, is handed to physics and is pushed to
        // world z 7.
        if (aktivirana)
        {
            StartCoroutine(startExpl());
            StartCoroutine(_Ubrzaj());
            GetComponent<Rigidbody>().isKinematic = false;
            zPos = 5f;
            transform.position = new Vector3(transform.position.x, transform.position.y , 7f);
        }
        else
        {
            pinAnim.enabled = true;
            pinAnim.Play("pinIdle");

            StartCoroutine(_Uspori());
            Debug.Log(" pinIdle");
            // The off click is quieter on the positive-x side than on the negative side.
            if (transform.localPosition.x >= 0)
            {
                aud.volume = 0.35f;
            }
            else
            {
                aud.volume = 1f;
            }
            aud.PlayOneShot(off);
            Debug.Log(" Nije Otkacen");
        }
        prstDole = false;
    }

     /// <summary>
     /// ubrzaj is set at the end of the frame and again 1.1 s later, each time only if the bomb is
     /// still activated. Overlapping calls with _Uspori therefore settle on the current aktivirana
     /// value.
     /// </summary>
     IEnumerator _Ubrzaj()
    {
        yield return new WaitForEndOfFrame();
        Debug.Log("Ubrzaj   1");
        if (aktivirana)
        {
            ubrzaj = true;
        }
        yield return new WaitForSeconds(1.1f);
        if (aktivirana)
        {
            ubrzaj = true;
        }
        Debug.Log("Ubrzaj   2");


    }
    /// <summary>
    /// Mirror of _Ubrzaj: ubrzaj is cleared at the end of the frame and again after 1.8 s, each
    /// time only if the bomb is not activated.
    /// </summary>
    IEnumerator _Uspori()
    {
        yield return new WaitForEndOfFrame();
        if (!aktivirana)
        {
            ubrzaj = false;
        }
        Debug.Log("_Uspori   1");
        yield return new WaitForSeconds(1.8f);
        if (!aktivirana)
        {
            ubrzaj = false;
        }
        Debug.Log("_Uspori   2");
       
    }

    IEnumerator startExpl() {
        yield return new WaitForEndOfFrame();
        // The animRun guard lets only one sequence run at a time; a trigger during a run just
        // plays the off sound.
        if (!animRun)
        {
            animRun = true;
            GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "1/1";
            StartCoroutine(_Ubrzaj());
            aktivirana = true;
            Debug.Log("Otkacen osig");
            // Only the button path plays the pull animation here, and the lever waits 0.2 s after
            // it.
            if (klikNaDugme)
            {
                pinAnim.Play("pinOff2");
                aud.PlayOneShot(pinSnd1);
                Debug.Log(" pinOff2    klikNaDugme");
                yield return new WaitForSeconds(0.2f);
               
            }

            ruckaAnim.Play("ruckaOn");
            shakeRotate.rotate = -4f;
            shakeRotate.rotateFloat = 0.085f;
            gaugeAnim.Play("gaugeOn");
            aud.PlayOneShot(ruckaSnd);
            StartCoroutine(ticking());
            // The screen shake is strong only for the first 0.4 s after the lever moves.
            yield return new WaitForSeconds(0.4f);
            shakeRotate.rotate =0f;
            shakeRotate.rotateFloat = 0.065f;

        }
        else
        {
            aud.PlayOneShot(off);
            Debug.Log("    explozija u toku   ");

        }
    }

    IEnumerator ticking() { 

        // Six passes of 0.99 s each, with the tick sound skipped on the last pass, so five ticks
        // play and the explosion comes about 5.94 s plus 0.05 s after the lever.
        while (otkucaj < brojOtkucaja)
        {
            otkucaj ++;
            if(main_init.buildPressed)
            {
                build1Anim.Play("paliSvetlo");
            }
            strujaAnim.Play("paliStruju");
            yield return new WaitForSeconds(0.99f);
            if(otkucaj != brojOtkucaja)
            {
                aud.PlayOneShot(tickSnd);
            }
            Debug.Log("\t ODBROJAVA");

        }
        cameraExpl = GameObject.Find("CameraExpl").GetComponent<Camera>();
        ExplosionEff = GameObject.Find("Explosion");

        cameraExpl.enabled = true;

        yield return new WaitForSeconds(0.05f);
        cameraExpl.transform.GetChild(0).gameObject.SetActive(true);
        aud.PlayOneShot(explosionSnd);
        Debug.Log("\t EXPLOSION");
        GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "0/1";

        // The explosion view stays up for 3 s before the pin, lever and gauge go back to idle.
        yield return new WaitForSeconds(3f);
        GetComponent<Rigidbody>().isKinematic = true;
        pinAnim.enabled = true;
        pinAnim.Play("pinIdle");
        Debug.Log(" pinIdle");
        ruckaAnim.enabled = true;
        ruckaAnim.Play("idle");
        gaugeAnim.Play("gaugeIdle");
        yield return new WaitForSeconds(0.25f);

        ResetBomb();
        yield return new WaitForEndOfFrame(); 
        // animRun is cleared only after ResetBomb and a frame boundary, so a new trigger cannot
        // start before the reset is done.
        animRun = false;

        yield return new WaitForSeconds(0.2f);
        StartCoroutine(_Uspori());
        aktivirana = false;
    }

    void ResetBomb() {
        aktivirana = false;
        isOn = true;
        pucao = false;
        // The camera is looked up again here, because OnEnable can call this before ticking has
        // ever assigned it.
        cameraExpl = GameObject.Find("CameraExpl").GetComponent<Camera>();
        cameraExpl.enabled = false;
        cameraExpl.transform.GetChild(0).gameObject.SetActive(false);
        brojOtkucaja = 6;
        otkucaj = 0;
        Debug.Log("  RESET BOMB  ");

    }
    //Build On/Off
    public void buildOnOff()
    {
        //ako je main init. dugme za buid pritisnuto, aktivira se, iako restartujete igrica, ostaje aktivna, do sledece promene
        if (main_init.buildPressed) {
            StartCoroutine(BuilderOn());
        }
        else {
            StartCoroutine(BuilderOff());
        }
    }

    /// <summary>
    /// main_init.animRun marks a build animation in progress; OnEnable calls buildOnOff again while
    /// it is set.
    /// </summary>
    IEnumerator BuilderOn()
    {
        main_init.animRun = true;
        buildGO1.SetActive(true);
        buildGO2.SetActive(true);
        GameObject.Find("build_btn").GetComponent<Toggle>().interactable = false;
        yield return new WaitForEndOfFrame();
        build1Anim.Play("BuldGO1_intro");
        build2Anim.Play("BuldGO2_intro");
        yield return new WaitForSeconds(cekajZvuk1Intro);
        aud.PlayOneShot(buildGO1Snd);
        yield return new WaitForSeconds(cekajZvuk2Intro);
        aud.PlayOneShot(buildGO2Snd);

        // With the default values the remaining wait is 1.1 − 0.7 − 0.5 = −0.1 s, so the toggle
        // unlocks right after the second sound, about 1.2 s after the intro starts.
        yield return new WaitForSeconds(animRun1Last - cekajZvuk1Intro - cekajZvuk2Intro);
        main_init.animRun = false;
        GameObject.Find("build_btn").GetComponent<Toggle>().interactable = true;
        prviUlaz = false;
    }
    IEnumerator BuilderOff()
    {
        main_init.animRun = true;
        yield return new WaitForEndOfFrame();
        GameObject.Find("build_btn").GetComponent<Toggle>().interactable = false;
        build1Anim.Play("BuldGO1_intro_rev");
        // On the first entry the first reverse sound plays only if the build is pressed, and the
        // second sound never plays, so the hide done from Start is silent.
        if (!prviUlaz || main_init.buildPressed)
        {
            yield return new WaitForSeconds(cekajZvuk1Outro);
            aud.PlayOneShot(buildGORevSnd);
        }
        yield return new WaitForEndOfFrame();
        build2Anim.Play("BuldGO2_intro_rev");
        if (!prviUlaz)
        {
            yield return new WaitForSeconds(cekajZvuk2Outro);
            aud.PlayOneShot(buildGORevSnd2);
        }
        // Both build objects stay active until the reverse animations have had animRun2Last
        // seconds to play.
        yield return new WaitForSeconds(animRun2Last);
        buildGO1.SetActive(false);
        yield return new WaitForEndOfFrame();
        buildGO2.SetActive(false);
        main_init.animRun = false;
        GameObject.Find("build_btn").GetComponent<Toggle>().interactable = true;
        prviUlaz = false;

    }

}
