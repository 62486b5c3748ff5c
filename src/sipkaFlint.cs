/*
 * Drives a clickable ramming action with its animation and timed sounds, and blocks it while any
 * of three static busy flags (its own animRun, DragBarut.animRun, DragBall.animRun) is set. A
 * click calls GunStock, which checks sipkaOdvojena and rifleRotate.musketRot to choose a path: it
 * either starts the "sipkaAct" animation with one of two sound coroutines, or sends PozHelp to
 * another object. rodRammed becomes true only when DragBarut.powdered and DragBall.zrnoIn both
 * hold. Each coroutine hides the Zrno sprite through IskljuciZrno partway through and clears
 * animRun at its end.
 */
using UnityEngine;
using System.Collections;

public class sipkaFlint : MonoBehaviour {

	/// <summary>
	/// Selects the GunStock path: when false, acting needs rifleRotate.musketRot to be false; when
	/// true, acting needs it to be true.
	/// </summary>
	public bool sipkaOdvojena;
    public static bool rodRammed;
    public static bool prstDole;


    /// <summary>
    /// Static, so it is shared by all instances and read by other scripts; while true, GunStock
    /// only plays cekaj.
    /// </summary>
    public static bool animRun;

    private AudioSource rodAudio;
    public AudioClip izvlacenje;
    public AudioClip prvoNab;
    public AudioClip nabijanje;
    public AudioClip uvlacenje;
    public AudioClip cekaj;
    /// <summary>
    /// Delays in seconds between the steps of zvuci; with these defaults the sequence lasts 0.63 s
    /// counting its fixed 0.03 s step.
    /// </summary>
    public float cek1 = 0.1f;
    public float cek2 = 0.1f;
    public float cek3 = 0.3f;
    public float cek4 = 0.1f;


    GameObject Zrno;
    SpriteRenderer ZrnoSR;

    GameObject gauge1;
    Animator gauge1anim;


	void OnEnable ()
	{
        // Clearing the flag here means a sequence whose final step never ran cannot leave GunStock
        // stuck on the cekaj sound.
        animRun = false;
        GetComponent<Animator>().Play("sipkaIdle");
        // Zrno is looked up again on every enable; if GameObject.Find returns null, the next line
        // throws.
        Zrno = GameObject.Find("Zrno");
        ZrnoSR = Zrno.GetComponent<SpriteRenderer>();
	}

    /// <summary>
    /// Has an effect only after GunStock has set rodRammed, so the sprite stays visible when the
    /// charge was incomplete.
    /// </summary>
    public void IskljuciZrno()
    {
        if (rodRammed)
        {
            ZrnoSR.enabled = false;
            Debug.Log(" ISKLJUCEN ZRNO SPRITE");
        }
    }
	/// <summary>
	/// Start runs once, after the first OnEnable, and resets the shared static flags.
	/// </summary>
	void Start () 
	{
        rodRammed = false;
        animRun = false;
        prstDole = false;
        rodAudio = GetComponent<AudioSource>();

        gauge1 = GameObject.Find("Gauge1");
        gauge1anim = gauge1.GetComponent<Animator>();


    }
 
    void OnMouseDown () 
	{


        prstDole = true;
       GunStock();

    }


	public void GunStock()
	{
        prstDole = true;

        // Any sequence that is still running, here or in the drag scripts, blocks a new one.
        if (animRun || DragBarut.animRun || DragBall.animRun)
        {
            rodAudio.PlayOneShot(cekaj);
        } else { 

            //AKO NIJE ODVOJENA SIPKA
            if (!sipkaOdvojena)
			{
				if(!rifleRotate.musketRot)
				{

                    GetComponent<Animator>().Play("sipkaAct");
                    StartCoroutine(zvuci());


                    // AKO JE NABIJEN BARUT // I AKO JE ZRNO NABACENO 
                    if (DragBarut.powdered && DragBall.zrnoIn)
                    {
                        // Set before the coroutine reaches IskljuciZrno, so the sprite is hidden
                        // at that later step.
                        rodRammed = true;

                        if (DragBarut.powdered && DragBall.zrnoIn || main_init._unlimitAmmo)
                        {
                            gauge1anim.Play("gauge1On");
                        }

                    }

                    // Setting the flag after StartCoroutine is harmless, because zvuci yields
                    // before any step that clears it.
                    animRun = true;

                } else {



                    // AKO NIJE AKTIVIRAN PRVI RELOADING STEP 
                    if (!DragBarut.powdered)
                    {
                        // Sends PozHelp to Zrno if powder is not yet in, otherwise to Barut.
                        GameObject.Find("Zrno").SendMessage("PozHelp");
                    }
                    else
                    //AKO JE AKTIVIRAN PRVI RELOADING STEP 
                    {
                        GameObject.Find("Barut").SendMessage("PozHelp");
                    }




                    Debug.Log("  VRATI PUSKU U POCETNI POLOZAJ");

				}

			} 
			else if(sipkaOdvojena)
			{
                // A detached rod acts only when musketRot is true, the reverse of the attached
                // case.
                if (rifleRotate.musketRot)
                {

                    GetComponent<Animator>().Play("sipkaAct");
                    if (DragBarut.powdered && DragBall.zrnoIn)
                    {
                        rodRammed = true;
                    }

                    StartCoroutine(zvuciNapoleon());

                    animRun = true;
                }
                else
                {
                    rodAudio.PlayOneShot(cekaj);
                    GetComponent<Animator>().Play("sipkaIdle");

                    GameObject.Find("Barut").SendMessage("PozHelp");
                    Debug.Log("sipkaIdle je   111");
                }

            }

        }

    }





    /// <summary>
    /// With the fixed waits: izvlacenje at 0 s, sprite hidden at 0.5 s, prvoNab at 0.65 s,
    /// nabijanje at 1.03 s and 1.43 s, uvlacenje and release at 1.73 s.
    /// </summary>
    IEnumerator zvuciNapoleon()
    {
        rodAudio.PlayOneShot(izvlacenje);

        yield return new WaitForSeconds(0.5f);

        IskljuciZrno();

        yield return new WaitForSeconds(0.15f);
        rodAudio.PlayOneShot(prvoNab);

        yield return new WaitForSeconds(0.38f);

        rodAudio.PlayOneShot(nabijanje);
        yield return new WaitForSeconds(0.4f);

        rodAudio.PlayOneShot(nabijanje);
        yield return new WaitForSeconds(0.3f);

        rodAudio.PlayOneShot(uvlacenje);

        animRun = false; 
                          


    }


    /// <summary>
    /// With default waits: nabijanje at 0.1 s, sprite hidden at 0.2 s, then nabijanje at 0.23, 0.53
    /// and 0.63 s, where animRun is cleared.
    /// </summary>
    IEnumerator zvuci()
    { 

        rodAudio.volume = 1f;
        yield return new WaitForSeconds(cek1);

        rodAudio.volume = 0.8f;
        rodAudio.PlayOneShot(nabijanje);
        yield return new WaitForSeconds(cek2);

        IskljuciZrno();
        yield return new WaitForSeconds(0.03f);

        rodAudio.PlayOneShot(nabijanje);
        rodAudio.volume = 0.5f;
        yield return new WaitForSeconds(cek3);

        rodAudio.PlayOneShot(nabijanje);
        rodAudio.volume = 0.5f;
        yield return new WaitForSeconds(cek4);

        rodAudio.PlayOneShot(nabijanje);
        animRun = false;

    }

    /// <summary>
    /// prstDole is true from the press until release.
    /// </summary>
    void OnMouseUp()
    {
        prstDole = false;
    }

}
