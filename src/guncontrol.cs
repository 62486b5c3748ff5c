/*
 * Drives a five- or six-chamber revolver: it tracks each chamber as empty, live or spent, shows
 * the matching renderers, plays load, shot and click sounds, and places rain effect objects to
 * suit the screen shape. Other scripts raise the static flags metakplustrig, metakminustrig,
 * moontrig and emptytrig. Update polls them each frame and calls metakplus, metakminus, moon or
 * empty, which lead into ugao (multi-chamber, stepping metakid by 60) or ugaoSingle (one chamber,
 * keyed on 30 plus multiples of 60). The static counters brojacmetkova (live rounds) and metakint
 * (occupied chambers), the bulletNState values and fire are shared with other scripts, and Start
 * must run first because it resets them and caches mainAudio. NeedHelp reads the same state plus
 * flags on lockSC, backtriger and chamber3d to pick a hint position and animation.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


/// <summary>
/// Instance fields are set in the inspector, while most game state is held in static fields so
/// other scripts can read and set it without a reference; because those fields are static, every
/// guncontrol instance shares one set of chamber states and counters.
/// </summary>
public class guncontrol : MonoBehaviour {
	/// <summary>
	/// Filled from GO_To_Transform only inside NeedHelp, where it becomes the parent of the spawned
	/// hint object.
	/// </summary>
	private Transform player;
    public GameObject GO_To_Transform;
    /// <summary>
    /// Local positions given to the spawned hint object under GO_To_Transform; NeedHelp picks one
    /// of these five from the gun's state.
    /// </summary>
    public Vector2 helpHammer;
    public Vector2 helpBarrel;
    public Vector2 helpGate;
    public Vector2 helpBullet;
    public Vector2 helpEmpty;
	/// <summary>
	/// Mode flags that choose the rain placement in OnEnable, Start and BarrelRainPos; singleShot
	/// also sends metakwait, metakminus and empty down their single-chamber paths.
	/// </summary>
	public bool Python;
	public bool singleShot;

	/// <summary>
	/// Direction switch read by ugao and ugaoSingle: false takes the loading path (metakplus sets
	/// it) and true takes the firing path (metakminus sets it when lockSC.locktrig is false). It
	/// starts true.
	/// </summary>
	public static bool fire = true;
	/// <summary>
	/// Chamber selector. ugao expects 60, 120, 180, 240, 300, 360 for chambers 1 to 6, or 0;
	/// ugaoSingle expects 30, 90, 150, 210, 270 for chambers 2 to 6 and 330 for chamber 1, or 0.
	/// Start resets it to 60.
	/// </summary>
	public static int metakid = 60;
    /// <summary>
    /// Count of live rounds: it rises when a chamber goes from 0 to 1 and falls when a live chamber
    /// fires or a live round is removed; Update shows it as the first number of the "n/m" text.
    /// </summary>
    public static int brojacmetkova = 0;
    /// <summary>
    /// Instance copy of metakid, refreshed in each Update after the unlimited-ammo refill.
    /// </summary>
    public int metakidint;
    /// <summary>
    /// While this is false and main_init._unlimitAmmo is set, Update refills all chambers every
    /// frame; Start, moonwait and emptywait set it to false.
    /// </summary>
    public static bool barell = true;

    /// <summary>
    /// AudioSource on the same GameObject, cached in Start and used by BulletFall and ShellFall for
    /// their delayed one-shot clips.
    /// </summary>
    private AudioSource mainAudio;
    /// <summary>
    /// Corak plays when a spent chamber is struck, CorakPrazni when an empty one is struck with
    /// backtriger.cock false, Pucanj for a live shot with its pitch varied in ZvukPucnja, Puni when
    /// one round loads, and moonpuni on the full refill in moonwait.
    /// </summary>
    public AudioSource Corak;
	public AudioSource CorakPrazni;
	public AudioSource Pucanj;
	public AudioSource PucanjMetal;
	public AudioSource Puni;
	public AudioSource moonpuni;
	/// <summary>
	/// Clips played by BulletFall when a live round is removed and by ShellFall when a spent casing
	/// is removed.
	/// </summary>
	public AudioClip PunMetak;
	public AudioClip PrazanMetak;






	//Bullet Control  
	public GameObject GlavniGO;
	/// <summary>
	/// Six per-chamber groups numbered 1 to 6. metakN is a sprite that is shown on loading and
	/// turned gray once fired, buletUsedN is shown when the chamber fires, and bulletN and shellN
	/// are shown on loading; removing or emptying a chamber hides all four.
	/// </summary>
	public GameObject metak1;
	public GameObject metak2;
	public GameObject metak3;
	public GameObject metak4;
	public GameObject metak5;
	public GameObject metak6;
    public GameObject buletUsed1;
    public GameObject buletUsed2;
    public GameObject buletUsed3;
    public GameObject buletUsed4;
    public GameObject buletUsed5;
    public GameObject buletUsed6;
    public GameObject bullet1;
	public GameObject bullet2;
	public GameObject bullet3;
	public GameObject bullet4;
	public GameObject bullet5;
	public GameObject bullet6;
    public GameObject shell1;
    public GameObject shell2;
    public GameObject shell3;
    public GameObject shell4;
    public GameObject shell5;
    public GameObject shell6;

	/// <summary>
	/// Per-chamber state: 0 empty, 1 live, 2 spent. Loading moves 0 to 1 and firing moves 1 to 2;
	/// removal in ugaoSingle and emptywait returns to 0, while moonwait and the unlimited-ammo
	/// refill set all six to 1.
	/// </summary>
	public static int bullet1State;
	public static int bullet2State;
	public static int bullet3State;
	public static int bullet4State;
	public static int bullet5State;
	public static int bullet6State;






    /// <summary>
    /// Set true by metakminus on every call, before the locktrig check.
    /// </summary>
    public static bool trigger;
	/// <summary>
	/// Cleared by metakminus before the strike and set true only when a live chamber actually
	/// fires, so after metakminus it tells whether a shot went off.
	/// </summary>
	public static bool fireend;
	/// <summary>
	/// Count of occupied chambers, live or spent: loading raises it, firing leaves it as is because
	/// the casing stays, and removal in ugaoSingle lowers it for either state. Example: load three
	/// and fire one, and metakint is 3 while brojacmetkova is 2.
	/// </summary>
	public static int metakint;



    /// <summary>
    /// Request flags polled by Update. metakminustrig and moontrig are cleared when handled;
    /// metakplustrig and emptytrig are not cleared in this class, so their handlers run again on
    /// every frame while the flag stays set.
    /// </summary>
    public static bool metakplustrig;
	public static bool metakminustrig;
	public static bool moontrig;
	public static bool emptytrig;

	/// <summary>
	/// Static copy of bulletnumberInt taken in Start; metakwait branches on it being 5 or 6, and
	/// with any other value metakwait does nothing.
	/// </summary>
	public static int bulletnumber;
	/// <summary>
	/// Chamber count from the inspector. ugao case 360 and ugaoSingle case 330 treat the sixth slot
	/// as real only when this equals 6, and Update prints it as the second number of the HUD text.
	/// </summary>
	public int bulletnumberInt;
	/// <summary>
	/// Zeroed in Start and incremented by flash once per shot.
	/// </summary>
	public static int P;

    /// <summary>
    /// Last random pitch given to Pucanj.
    /// </summary>
    private float RanRange;

    private float StartRainRot;
	private GameObject RainGO;
	private GameObject SplitGO;
	private GameObject SplitGO2;
	private GameObject BureRain;



	/// <summary>
	/// Runs on every enable, and before Start the first time. It places RainGO at once, then starts
	/// BarrelRainPos, which places BureRain and RainGO again 0.2 s later.
	/// </summary>
	private void OnEnable()
	{
		// If no object is named RainGO, the field keeps its previous value, null on the first
		// enable, and all placement below is skipped.
		if (GameObject.Find("RainGO")!=null){
			RainGO = GameObject.Find ("RainGO");
			StartRainRot = RainGO.transform.rotation.eulerAngles.z;
		}
        if (RainGO != null)
        {
            if (Python)
            {
                // Camera.main.aspect is width over height: 16:9 gives about 1.78 and takes this
                // wide branch, while 4:3 gives 1.33 and takes the else branch.
                if (Camera.main.aspect >= 1.55f)
                {
                    RainGO.transform.localEulerAngles = new Vector3(0, 16f, 0);
                    RainGO.transform.localPosition = new Vector3(2.07f, 1.77f, -15.32f);
                }
                else
                {
                    RainGO.transform.localEulerAngles = new Vector3(0, 352f, 0);
                    RainGO.transform.localPosition = new Vector3(-1.28f, 0.89f, -10f);
                }
            }
            else if (singleShot)
            {
                if (Camera.main.aspect >= 1.55f)
                {
                    RainGO.transform.localEulerAngles = new Vector3(0, 335f, 0);
                    RainGO.transform.localPosition = new Vector3(-1.19f, 0.13f, -13.91f);
                }
                else
                {
                    RainGO.transform.localEulerAngles = new Vector3(0, 342f, 0);
                    RainGO.transform.localPosition = new Vector3(-3.28f, 0.12f, -15.21f);
                }
            }
            else
            {
                if (Camera.main.aspect >= 1.55f)
                {
                    RainGO.transform.localEulerAngles = new Vector3(0, 335f, 0);
                    RainGO.transform.localPosition = new Vector3(-1.94f, 0f, -14.26f);
                }
                else
                {
                    RainGO.transform.localEulerAngles = new Vector3(0, 342.06f, 0);
                    RainGO.transform.localPosition = new Vector3(-3.55f, 0.03f, -15.3f);
                }
            }
        }


        StartCoroutine (BarrelRainPos());
	}

    /// <summary>
    /// The pose applied here is the one that stays, because it runs 0.2 s after OnEnable and Start
    /// have set theirs. Example: a singleShot gun on a wide screen gets y rotation 335 and position
    /// (-1.19, 0.13, -13.91) from Start, then (-1.94, 0, -14.26) from this coroutine.
    /// </summary>
    IEnumerator BarrelRainPos()
    {
        yield return new WaitForSeconds(0.2f);
        if (GameObject.Find("BureRain") != null) { BureRain = GameObject.Find ("BureRain");}
		if (GameObject.Find("SplitGO") != null){SplitGO = GameObject.Find ("SplitGO");}


        if (RainGO != null)
        {
            // Only Python is distinguished here; a singleShot gun falls into the else branch and
            // gets the same BureRain and RainGO values as the default gun.
            if (Python)
            {
                BureRain.transform.localPosition = new Vector3(-0.63f, 0.7f, 10f);      
                if (Camera.main.aspect >= 1.55f)
                {
                    RainGO.transform.localEulerAngles = new Vector3(0, 16f, 0);
                    RainGO.transform.localPosition = new Vector3(2.07f, 1.77f, -15.32f);
                }
                else
                {
                    RainGO.transform.localEulerAngles = new Vector3(0, 352f, 0);
                    RainGO.transform.localPosition = new Vector3(-1.28f, 0.89f, -10f);
                }
            }
            else
            {
                BureRain.transform.localPosition = new Vector3(-0.50f, 0.95f, 10f);
                if (Camera.main.aspect >= 1.55f)
                {
                    RainGO.transform.localEulerAngles = new Vector3(0, 335f, 0);
                    RainGO.transform.localPosition = new Vector3(-1.94f, 0, -14.26f);
                }
                else
                {
                    RainGO.transform.localEulerAngles = new Vector3(0, 342.06f, 0);
                    RainGO.transform.localPosition = new Vector3(-3.55f, 0.03f, -15.3f);
                }
            }
        }
    }
    /// <summary>
    /// Restarts the hint coroutine. Both calls use the string form because StopCoroutine by name
    /// only stops coroutines started by name, so an earlier NeedHelp that is still waiting is
    /// cancelled before the new one starts.
    /// </summary>
    public void PozHelp()
    {
        StopCoroutine("NeedHelp");
        StartCoroutine("NeedHelp");
    }

    /// <summary>
    /// Gate for showing hints; Start sets it to false.
    /// </summary>
    private bool tipsOn;
    /// <summary>
    /// Set true as soon as a hint animation is chosen and reset after NeedHelp's final 0.44 s wait;
    /// while it is true, a new NeedHelp run spawns nothing.
    /// </summary>
    public static bool helpAnimRun;
    /// <summary>
    /// Counts every live shot (incremented in ZvukPucnja) and is reset in Start.
    /// </summary>
    public static int NoOfShots;
    private Animator helpSanim;
    /// <summary>
    /// Spawns the HelpMeS prefab from Resources and picks one of five positions and an animation
    /// state for it, using the live and occupied counts plus flags on lockSC, backtriger, chamber3d
    /// and bulletsNo.
    /// </summary>
    IEnumerator NeedHelp()
    
    {
        // Sent on every call, whether or not a hint is then shown.
        GameObject.Find("barel3d").SendMessage("ProveriMesto");
        if (tipsOn == true && helpAnimRun == false)
        {
            yield return new WaitForSeconds(0.045f);
            // GO_To_Transform must be assigned. The prefab is created at its localPosition,
            // parented to it and scaled by 2, then moved to one of the help vectors below.
            player = GO_To_Transform.transform;
            GameObject go;
            go = GameObject.Instantiate(Resources.Load("HelpMeS"), player.localPosition, Quaternion.identity) as GameObject;
            go.transform.parent = player;
            go.transform.localScale = new Vector3(2, 2, 2);
            // Found by name on each run; GetComponent on a null result throws, so an object named
            // touch_to_empty-chamber has to exist in the scene.
            helpSanim = GameObject.Find("touch_to_empty-chamber").GetComponent<Animator>();




            	// The branches are tested in order and the first match wins. Example: locktrig
            	// false, cock false and no live rounds give the gate position with HelpDown; the
            	// same flags with one live round fall through to the halfcock branches.
            	if (lockSC.locktrig == false && backtriger.cock == false && brojacmetkova < 1)
            	{
					go.transform.localPosition = helpGate;
                	helpSanim.Play("HelpDown");
                	helpAnimRun = true;
                    Debug.Log("   GATE     HELP    1111    POZVAN       !!!!!");
            	}
            	else if (backtriger.cock == true && brojacmetkova > 0 && lockSC.locktrig == false)
				{ 
                    // With the hammer flag set and live rounds present, the animation is HelpInv;
                    // the prefab keeps its spawn position unless chamber3d.Popunjeno is true, in
                    // which case it moves to helpBarrel.
                    if (chamber3d.Popunjeno == false)
                    {
						helpSanim.Play("HelpInv");
						helpAnimRun = true;
						Debug.Log(" !!!!      PUCAJ      !!!!!");
                    }
                    else
                    {
                        go.transform.localPosition = helpBarrel;
                        helpSanim.Play("HelpInv");
                        helpAnimRun = true;
                        Debug.Log(" !!!!      POPUNJENO      !!!!!");
                    }
            	}
            	else if (backtriger.cock == true && bulletsNo.Bullets > 0 && lockSC.locktrig == true)
				{
					go.transform.localPosition = helpGate;
					helpSanim.Play("HelpUp");
					helpAnimRun = true;
                    Debug.Log("   GATE     HELP    2222   POZVAN       !!!!!");
            	}
            	else if (backtriger.halfcock == false)
				{
					if (metakint < 6) 
					{
						if (brojacmetkova >= 1)
						{
							go.transform.localPosition = helpHammer;
							helpSanim.Play("HelpCurve");
							helpAnimRun = true;
							Debug.Log("   Hammer     HELP    1111   POZVAN       !!!!!");
						}
						else if (lockSC.locktrig == false)
						{
							go.transform.localPosition = helpGate;
							helpSanim.Play("HelpDown");
							helpAnimRun = true;
							Debug.Log("   GATE     HELP    7575   POZVAN       !!!!!");
						}
						else
						{
							go.transform.localPosition = helpHammer;
							helpSanim.Play("HelpCurve");
							helpAnimRun = true;
							Debug.Log("   Hammer     HELP    8989   POZVAN       !!!!!");
						}
					}
					else
					{
						go.transform.localPosition = helpHammer;
						helpSanim.Play("HelpCurve");
						helpAnimRun = true;
					Debug.Log("  999999999999999999");
            		}
				}
            	else if (backtriger.halfcock == true)
            	{
			  		// Half-cocked with chamber3d.Popunjeno false: locktrig true gives the bullet
			  		// position, otherwise the gate position with HelpDown.
			  		if (chamber3d.Popunjeno == false)
			  		{
						if (lockSC.locktrig == true) 
						{
							go.transform.localPosition = helpBullet;
							helpSanim.Play("HelpBullet");
							helpAnimRun = true;
							Debug.Log("   BULLET     HELP    11111    POZVAN       !!!!!");
						}
						else
						{
							go.transform.localPosition = helpGate;
							helpSanim.Play("HelpDown");
							helpAnimRun = true;
							Debug.Log("   GATE     HELP    6666   POZVAN       !!!!!");
						}	
			  		}
			  		else if (chamber3d.Popunjeno == true)
			  		{
						// Example: 3 live and 4 occupied gives the barrel hint; 0 live and 6
						// occupied (all spent) gives the empty hint; 6 live fails both and falls
						// to the locktrig and cock checks. If none of them match, the prefab stays
						// at its spawn point, no animation plays and helpAnimRun is left
						// unchanged.
						if (brojacmetkova < 6 && metakint < 6)
						{
							go.transform.localPosition = helpBarrel;
							helpSanim.Play("HelpDown");
							helpAnimRun = true;
							Debug.Log("   BARREL     HELP    111222    POZVAN       !!!!!");
				  		}
						else if (brojacmetkova == 0 && metakint == 6)
				  		{
							go.transform.localPosition = helpEmpty;
							helpSanim.Play("HelpEmpty");
							helpAnimRun = true;
							Debug.Log("   EMPTY     HELP    7777    POZVAN       !!!!!");
						}
						else if (lockSC.locktrig == true)
						{
							go.transform.localPosition = helpGate;
							helpSanim.Play("HelpUp");
							helpAnimRun = true;
							Debug.Log("   GATE     HELP    4444   POZVAN       !!!!!");
						}
						else if (backtriger.cock == false)
						{
							go.transform.localPosition = helpHammer;
							helpSanim.Play("HelpCurve");
							helpAnimRun = true;
							Debug.Log("   GATE     HELP    5555   POZVAN       !!!!!");
						}
					}  
			  		else
			  		{
						helpSanim.Play("HelpInv");
						helpAnimRun = true;
						Debug.Log(" !!!!      HelpInv      !!!!!");
			  		}
            	}
            	else if (backtriger.cock == false)
				{
					go.transform.localPosition = helpHammer;
					helpSanim.Play("HelpCurve");
					helpAnimRun = true;
					Debug.Log("   Hammer     HELP    2222    POZVAN       !!!!!");
            	}
            	else
				{
					helpSanim.Play("HelpInv");
					helpAnimRun = true;
					Debug.Log(" !!!!      HelpInv      !!!!!");
			  	}
		}
        // Runs whether or not a hint was shown, releasing the helpAnimRun guard 0.44 s later.
        yield return new WaitForSeconds(0.44f);
        helpAnimRun = false;
    }


	// Use this for initialization
	void Start () 
    {
        // Only singleShot guns set main_init.ShowTipsOnStart here.
        if (singleShot)
        {
            main_init.ShowTipsOnStart = true;
        }

		// Static fields keep their values when a scene reloads, so these resets are what return
		// the gun to an empty cylinder aimed at chamber 1.
		metakid = 60;
		helpAnimRun = false;
        NoOfShots = 0;
		
		tipsOn = false;

		if (GameObject.Find("RainGO")!=null){
			RainGO = GameObject.Find ("RainGO");
			StartRainRot = RainGO.transform.rotation.eulerAngles.z;
		}
		if (GameObject.Find("SplitGO")!=null){SplitGO = GameObject.Find ("SplitGO");}
        if (RainGO != null)
        {
            if (Python)
            {
                if (Camera.main.aspect >= 1.55f)
                {
                    RainGO.transform.localEulerAngles = new Vector3(0, 16f, 0);
                    RainGO.transform.localPosition = new Vector3(2.07f, 1.77f, -15.32f);
                }
                else
                {
                    RainGO.transform.localEulerAngles = new Vector3(0, 352f, 0);
                    RainGO.transform.localPosition = new Vector3(-1.28f, 0.89f, -10f);
                }
            }
            else if(singleShot)
            {
                if (Camera.main.aspect >= 1.55f)
                {
                    RainGO.transform.localEulerAngles = new Vector3(0, 335f, 0);
                    RainGO.transform.localPosition = new Vector3(-1.19f, 0.13f, -13.91f);
                }
                else
                {
                    RainGO.transform.localEulerAngles = new Vector3(0, 342f, 0);
                    RainGO.transform.localPosition = new Vector3(-3.28f, 0.12f, -15.21f);
                }
            }
            else
            {
                // The default gun's wide-screen values here (29.63 and (-9.67, -3.7, -5)) differ
                // from those in OnEnable and BarrelRainPos; BarrelRainPos runs 0.2 s later and
                // overwrites them.
                if (Camera.main.aspect >= 1.55f)
                {
                    RainGO.transform.localEulerAngles = new Vector3(0, 29.63f, 0);
                    RainGO.transform.localPosition = new Vector3(-9.67f, -3.7f, -5);
                }
                else
                {
                    RainGO.transform.localEulerAngles = new Vector3(0, 342.06f, 0);
                    RainGO.transform.localPosition = new Vector3(-3.55f, 0.03f, -15.3f);
                }
            }
        }

        // Must be cached before BulletFall or ShellFall run, because both play through mainAudio.
        mainAudio = GetComponent<AudioSource>(); 
        P = 0;
        brojacmetkova = 0;
		metakint = 0;
		// bulletnumber is copied only here, so changing bulletnumberInt later affects ugao,
		// ugaoSingle and the HUD but not metakwait's branch.
		bulletnumber = bulletnumberInt;
		// Every renderer group is hidden and every state set to 0, so the visuals and both
		// counters agree at the start.
		metak1.GetComponent<Renderer>().enabled = false;
		metak2.GetComponent<Renderer>().enabled = false;
		metak3.GetComponent<Renderer>().enabled = false;
		metak4.GetComponent<Renderer>().enabled = false;
		metak5.GetComponent<Renderer>().enabled = false;
		metak6.GetComponent<Renderer>().enabled = false;
        buletUsed1.GetComponent<Renderer>().enabled = false;
        buletUsed2.GetComponent<Renderer>().enabled = false;
        buletUsed3.GetComponent<Renderer>().enabled = false;
        buletUsed4.GetComponent<Renderer>().enabled = false;
        buletUsed5.GetComponent<Renderer>().enabled = false;
        buletUsed6.GetComponent<Renderer>().enabled = false;
        bullet1.GetComponent<Renderer>().enabled = false;
		bullet2.GetComponent<Renderer>().enabled = false;
		bullet3.GetComponent<Renderer>().enabled = false;
		bullet4.GetComponent<Renderer>().enabled = false;
		bullet5.GetComponent<Renderer>().enabled = false;
		bullet6.GetComponent<Renderer>().enabled = false;
		shell1.GetComponent<Renderer>().enabled = false;
		shell2.GetComponent<Renderer>().enabled = false;
		shell3.GetComponent<Renderer>().enabled = false;
		shell4.GetComponent<Renderer>().enabled = false;
		shell5.GetComponent<Renderer>().enabled = false;
		shell6.GetComponent<Renderer>().enabled = false;
		bullet1State = 0;
		bullet2State = 0;
		bullet3State = 0;
		bullet4State = 0;
		bullet5State = 0;
		bullet6State = 0;

		// Clearing barell lets unlimited-ammo mode start refilling on the first Update.
		barell = false;

	}
	
	// Update is called once per frame
	void Update () 
	{
		// Looks up the HUD text by name every frame and skips the update if it is absent. Example:
		// 4 live rounds in a six-chamber gun show "4/6".
		GameObject bulletsNum = GameObject.Find("txt_bullets_num");

		if (bulletsNum != null) {
			bulletsNum.GetComponent<Text>().text = brojacmetkova + "/" + bulletnumberInt;
		}

        // Unlimited ammo rewrites all six chambers to live on every frame while barell is false,
        // so a chamber fired in one frame is live again by the next Update.
        if (main_init._unlimitAmmo && !barell)
        {
            metakint = 6;
            brojacmetkova = 6;
            bullet1.GetComponent<Renderer>().enabled = true;
            bullet2.GetComponent<Renderer>().enabled = true;
            bullet3.GetComponent<Renderer>().enabled = true;
            bullet4.GetComponent<Renderer>().enabled = true;
            bullet5.GetComponent<Renderer>().enabled = true;
            bullet6.GetComponent<Renderer>().enabled = true;
            bullet1State = 1;
            bullet2State = 1;
            bullet3State = 1;
            bullet4State = 1;
            bullet5State = 1;
            bullet6State = 1;
            metak1.GetComponent<Renderer>().enabled = true;
            metak1.GetComponent<SpriteRenderer>().color = Color.white;
            metak2.GetComponent<Renderer>().enabled = true;
            metak2.GetComponent<SpriteRenderer>().color = Color.white;
            metak3.GetComponent<Renderer>().enabled = true;
            metak3.GetComponent<SpriteRenderer>().color = Color.white;
            metak4.GetComponent<Renderer>().enabled = true;
            metak4.GetComponent<SpriteRenderer>().color = Color.white;
            metak5.GetComponent<Renderer>().enabled = true;
            metak5.GetComponent<SpriteRenderer>().color = Color.white;
            metak6.GetComponent<Renderer>().enabled = true;
            metak6.GetComponent<SpriteRenderer>().color = Color.white;
            buletUsed1.GetComponent<Renderer>().enabled = false;
            buletUsed2.GetComponent<Renderer>().enabled = false;
            buletUsed3.GetComponent<Renderer>().enabled = false;
            buletUsed4.GetComponent<Renderer>().enabled = false;
            buletUsed5.GetComponent<Renderer>().enabled = false;
            buletUsed6.GetComponent<Renderer>().enabled = false;
            shell1.GetComponent<Renderer>().enabled = true;
            shell2.GetComponent<Renderer>().enabled = true;
            shell3.GetComponent<Renderer>().enabled = true;
            shell4.GetComponent<Renderer>().enabled = true;
            shell5.GetComponent<Renderer>().enabled = true;
            shell6.GetComponent<Renderer>().enabled = true;
        }
        // Requests are handled after the refill, so a shot fired this frame acts on freshly
        // refilled chambers.
        metakidint = metakid;
		if (metakplustrig == true) 
		{
			metakplus ();
		}
		if (metakminustrig == true)
		{
			metakminus ();
		}
		if (moontrig == true) 
		{
			// moontrig is cleared before moon is called, so each request starts the 0.1 s moonwait
			// only once.
			moontrig = false;
			moon ();
		}
		// empty stops and restarts its coroutine, so while emptytrig stays true the emptying
		// sequence keeps starting over.
		if (emptytrig == true)
		{
			empty ();
		}
	}
 


	void ZvukPucnja ()
	{
        // Called once per live shot: counts it in NoOfShots and plays Pucanj at full volume with a
        // pitch drawn from 0.95 to 1.05; for example, 1.02 plays it 2% higher.
        NoOfShots++;
        RanRange = Random.Range(0.95f, 1.05f);
        Pucanj.pitch=RanRange;
        Pucanj.volume = 1f;
        Pucanj.Play();
    }

	/// <summary>
	/// Handles the chamber named by metakid. With fire false it loads that chamber if it is empty;
	/// if it is full and singleShot is false, it adds 60 to metakid and calls itself to look for
	/// the next empty one. With fire true it fires a live chamber, clicks on a spent one, or
	/// dry-clicks on an empty one when backtriger.cock is false. Values other than 0 and multiples
	/// of 60 up to 360 match no case and change nothing.
	/// </summary>
	public void ugao()
	{
        switch (metakid)
        {
            case 60:
				if (fire == false) 
				{
					// The state change and both counters move together, so brojacmetkova and
					// metakint each rise by one for each loaded chamber.
					if (bullet1State == 0) 
					{
						shell1.GetComponent<Renderer> ().enabled = true;
						metak1.GetComponent<Renderer> ().enabled = true;
						bullet1.GetComponent<Renderer> ().enabled = true;
						metak1.GetComponent<SpriteRenderer> ().color = new Color (100, 100, 100);
						bullet1State = 1;
						metakint++;
						brojacmetkova++;
						Puni.Play ();
						vibrate2 ();
					} 
					else
					{

						// Example: chambers 1 and 2 full, chamber 3 empty and metakid 60. 60 is
						// full, so metakid becomes 120; that is full too, so it becomes 180, where
						// chamber 3 loads. Only the multi-chamber mode advances metakid here.
						if(singleShot==false){metakid = metakid + 60;
							Debug.Log("metakid ++");
						}
				        ugao ();
						Debug.Log("1 metak ++");
					}
				}

				if (fire == true) 
				{
					// The spent check comes before the live check, so a chamber that fires in this
					// call is not also clicked as spent; it clicks on the next strike.
					if (bullet1State == 2) 
					{
						Corak.Play();

					}

					if (bullet1State == 1) 
					{
						// Firing sets fireend, grays the sprite, shows the used marker, plays the
						// shot through ZvukPucnja and the effects through flash, lowers the live
						// count and clears backtriger.cock; metakint stays the same because the
						// casing remains.
						fireend = true;
                        metak1.GetComponent<SpriteRenderer>().color = Color.gray;
                        buletUsed1.GetComponent<Renderer>().enabled = true;
                        bullet1State = 2;
						ZvukPucnja ();
						flash ();
						brojacmetkova--;
						backtriger.cock = false;


					}

					// A chamber that has just fired is in state 2, so a shot never also
					// dry-clicks.
					if (bullet1State == 0 && backtriger.cock == false)
					{
						CorakPrazni.Play ();
					}

				}
				break;



			// Cases 120 to 300 repeat case 60 for chambers 2 to 5; only where the counter update
			// sits inside the loading step differs.
			case 120:
				if (fire == false) {
					if (bullet2State == 0) 
					{
						brojacmetkova++;
	                    shell2.GetComponent<Renderer>().enabled = true;
	                    metak2.GetComponent<Renderer>().enabled = true;
	                    bullet2.GetComponent<Renderer>().enabled = true;
	                    metak2.GetComponent<SpriteRenderer>().color = new Color(100, 100, 100);
	                    bullet2State = 1;
	                    metakint++;
	                    Puni.Play ();
						vibrate2 ();
	                } 
					else
					{
						if(singleShot==false){metakid = metakid + 60;
							Debug.Log("metakid ++");
						}
				        ugao ();
						Debug.Log("2 metak ++");
					}
				}

				if (fire == true) 
				{
					if (bullet2State == 2) 
					{
						Corak.Play ();					
					}

					if (bullet2State == 1) 
					{
						fireend = true;
                        metak2.GetComponent<SpriteRenderer>().color = Color.gray;
                        buletUsed2.GetComponent<Renderer>().enabled = true;
                        bullet2State = 2;
						ZvukPucnja ();
						flash ();
						brojacmetkova--;
						backtriger.cock = false;

					}

					if (bullet2State == 0 && backtriger.cock == false)
					{
						CorakPrazni.Play ();
					}
				}
				break;

			case 180:
				if (fire == false) {
					if (bullet3State == 0) 
					{
	                    shell3.GetComponent<Renderer>().enabled = true;
	                    metak3.GetComponent<Renderer>().enabled = true;
	                    bullet3.GetComponent<Renderer>().enabled = true;
	                    metak3.GetComponent<SpriteRenderer>().color = new Color(100, 100, 100);
	                    bullet3State = 1;
	                    metakint++;
						Puni.Play ();
						vibrate2 ();
	                    brojacmetkova++;
	                } 
					else
					{
						if(singleShot==false){metakid = metakid + 60;
							Debug.Log("metakid ++");
						}
						ugao ();
					}
				}

				if (fire == true) 
				{
					if (bullet3State == 2) 
					{
						Corak.Play ();					
					}

					if (bullet3State == 1) 
					{
						fireend = true;
                        metak3.GetComponent<SpriteRenderer>().color = Color.gray;
                        buletUsed3.GetComponent<Renderer>().enabled = true;
                        bullet3State = 2;
						ZvukPucnja ();
						flash ();
						brojacmetkova--;
						backtriger.cock = false;
					}

					if (bullet3State == 0 && backtriger.cock == false)
					{
						CorakPrazni.Play ();
					}
				}
				break;

			case 240:
				if (fire == false) {
					if (bullet4State == 0) 
					{
						brojacmetkova++;
	                    shell4.GetComponent<Renderer>().enabled = true;
	                    metak4.GetComponent<Renderer>().enabled = true;
	                    bullet4.GetComponent<Renderer>().enabled = true;
	                    metak4.GetComponent<SpriteRenderer>().color = new Color(100, 100, 100);
	                    bullet4State = 1;
	                    metakint++;
	                    Puni.Play ();
						vibrate2 ();
	                } 
					else
					{
						if(singleShot==false){metakid = metakid + 60;}
						ugao ();
						Debug.Log("4 metak ++");
					}
				}

				if (fire == true) 
				{
					if (bullet4State == 2) 
					{
						Corak.Play ();					
					}

					if (bullet4State == 1) 
					{
						fireend = true;
	                    metak4.GetComponent<SpriteRenderer>().color = Color.gray;
                        buletUsed4.GetComponent<Renderer>().enabled = true;
                        bullet4State = 2;
						ZvukPucnja ();
						flash ();
						brojacmetkova--;
						backtriger.cock = false;
					}

					if (bullet4State == 0 && backtriger.cock == false)
					{
						CorakPrazni.Play ();
					}
				}
				break;

			case 300:
				if (fire == false) {
					if (bullet5State == 0) 
					{
						brojacmetkova++;
	                    shell5.GetComponent<Renderer>().enabled = true;
	                    metak5.GetComponent<Renderer>().enabled = true;
	                    bullet5.GetComponent<Renderer>().enabled = true;
	                    metak5.GetComponent<SpriteRenderer>().color = new Color(100, 100, 100);
	                    bullet5State = 1;
	                    metakint++;
						Puni.Play ();
						vibrate2 ();
					} 
					else
					{
						if(singleShot==false){metakid = metakid + 60;}
						ugao ();
						Debug.Log("5 metak ++");
					}
				}

				if (fire == true) 
				{
					if (bullet5State == 2) 
					{
						Corak.Play ();					
					}

					if (bullet5State == 1) 
					{
						fireend = true;
	                    metak5.GetComponent<SpriteRenderer>().color = Color.gray;
                        buletUsed5.GetComponent<Renderer>().enabled = true;
                        bullet5State = 2;
						ZvukPucnja ();
						flash ();
						brojacmetkova--;
						backtriger.cock = false;
						
					}

					if (bullet5State == 0 && backtriger.cock == false)
					{
						CorakPrazni.Play ();
					}
				}
				break;

        	case 360:
				// Chamber 6 exists only when bulletnumberInt is 6; otherwise metakid wraps to 60
				// in the else branch.
				if (bulletnumberInt == 6) 
				{
					if (fire == false) 
					{
						if (bullet6State == 0) 
						{
							brojacmetkova++;
		                    shell6.GetComponent<Renderer>().enabled = true;
		                    metak6.GetComponent<Renderer>().enabled = true;
		                    bullet6.GetComponent<Renderer>().enabled = true;
		                    metak6.GetComponent<SpriteRenderer>().color = new Color(100, 100, 100);
		                    bullet6State = 1;
		                    metakint++;
		                    Puni.Play ();
							vibrate2 ();
		                } 
						else
						{
							// Chamber 6 is full on a load, so metakid wraps to 60 and the search
							// continues only if one of chambers 1 to 5 has a gap, which ends the
							// recursion once all six are loaded. Example: all loaded, metakid ends
							// at 60 and nothing else changes.
							metakid = 60;
							if (bullet1State == 0 || bullet2State == 0 || bullet3State == 0 || bullet4State == 0 || bullet5State == 0) ugao ();
							Debug.Log("6 metak +reset+");
						}
					}

					if (fire == true) 
					{
						if (bullet6State == 2) 
						{
							Corak.Play ();
						}

						if (bullet6State == 1) 
						{
							fireend = true;
		                    metak6.GetComponent<SpriteRenderer>().color = Color.gray;
                            buletUsed6.GetComponent<Renderer>().enabled = true;
		                    bullet6State = 2;
							ZvukPucnja ();
							flash ();
							brojacmetkova--;
							backtriger.cock = false;
						}

						if (bullet6State == 0 && backtriger.cock == false)
						{
							CorakPrazni.Play ();
						}
					}
				} else
				{
					// Five-chamber gun: wrap to 60 and retry when firing, or when loading while
					// one of chambers 1 to 5 has a gap. With fire true, a strike at 360 therefore
					// acts on chamber 1.
					metakid = 60;
					if (fire == true || bullet1State == 0 || bullet2State == 0 || bullet3State == 0 || bullet4State == 0 || bullet5State == 0) ugao ();
					Debug.Log(" ++");
				}
				break;


        	case 0:
				// 0 is treated as chamber 1.
				metakid = 60;
				Debug.Log("0 !?");
				ugao ();
				break;
			}
	}


    /// <summary>
    /// Plays PunMetak 0.55 s after a live round is removed in ugaoSingle; ShellFall does the same
    /// with PrazanMetak 0.6 s after a spent casing is removed.
    /// </summary>
    IEnumerator BulletFall()
    {
        yield return new WaitForSeconds(0.55f);
        mainAudio.PlayOneShot(PunMetak);
    }
    IEnumerator ShellFall()
    {
        yield return new WaitForSeconds(0.6f);
        mainAudio.PlayOneShot(PrazanMetak);
    }
    /// <summary>
    /// Single-chamber counterpart of ugao, keyed on 30, 90, 150, 210 and 270 for chambers 2 to 6
    /// and 330 for chamber 1. Apart from the 330 and 0 fallbacks it never changes metakid, so each
    /// call handles the chamber metakid already names. When prazniMetak is set it removes that
    /// chamber instead of loading or firing, and each path leaves DragObjRev.Popunjeno matching
    /// whether the chamber is occupied.
    /// </summary>
    public void ugaoSingle()
    {
        switch (metakid)
        {
            case 30:
                // Removal hides all four renderers, then adjusts the counts to what was there.
                // Live (1): brojacmetkova and metakint both drop and BulletFall plays. Spent (2):
                // only metakint drops and ShellFall plays. Empty (0): no count changes. The flag
                // is then cleared, so the next call loads or fires normally.
                if (prazniMetak == true)
                {
                    shell2.GetComponent<Renderer>().enabled = false;
                    metak2.GetComponent<Renderer>().enabled = false;
                    bullet2.GetComponent<Renderer>().enabled = false;
                    buletUsed2.GetComponent<Renderer>().enabled = false;
                    if (bullet2State == 1)
                    {
                       brojacmetkova--;
                        metakint--;
                        StartCoroutine(BulletFall());
                    }
                    else if (bullet2State == 2)
                    {
                        StartCoroutine(ShellFall());
                        metakint--;
                    }
                    bullet2State = 0;
                    DragObjRev.Popunjeno = false;
                    prazniMetak = false;

                }
                else
                {
                    if (fire == false)
                    {
                        if (bullet2State == 0)
                        {
                            shell2.GetComponent<Renderer>().enabled = true;
                            metak2.GetComponent<Renderer>().enabled = true;
                            bullet2.GetComponent<Renderer>().enabled = true;
                            metak2.GetComponent<SpriteRenderer>().color = new Color(100, 100, 100);
                            bullet2State = 1;
                            metakint++;
                            brojacmetkova++;
                            Puni.Play();
                            vibrate2();
                            DragObjRev.Popunjeno = true;
                        }
                        else if (bullet2State != 0)
                        {
                            Debug.Log("UBACEN METAK  2");
                            GameObject.Find("metakdummy").SendMessage("IdleAnimMetak");
                            DragObjRev.Popunjeno = true;
                        }
                    }

                    if (fire == true)
                    {
                        if (bullet2State == 2)
                        {
                            Corak.Play();
                            DragObjRev.Popunjeno = true;

                        }

                        // Unlike ugao, the single-chamber fire path leaves backtriger.cock as it
                        // is.
                        if (bullet2State == 1)
                        {
                            fireend = true;
                            metak2.GetComponent<SpriteRenderer>().color = Color.gray;
                            buletUsed2.GetComponent<Renderer>().enabled = true;
                            bullet2State = 2;
                            ZvukPucnja();
                            flash();
                            brojacmetkova--;
                            DragObjRev.Popunjeno = true;


                        }

                        if (bullet2State == 0 && backtriger.cock == false)
                        {
                            CorakPrazni.Play();
                            DragObjRev.Popunjeno = false;
                        }

                    }
                    // Final sync: Popunjeno is false only for an empty chamber, whatever the
                    // branches above set.
                    if (bullet2State == 0)
                    {
                        DragObjRev.Popunjeno = false;
                    }
                    else
                    {
                        DragObjRev.Popunjeno = true;
                    }
                    break;
                }
                break;
            case 90:
                if (prazniMetak == true)
                {
                    shell3.GetComponent<Renderer>().enabled = false;
                    metak3.GetComponent<Renderer>().enabled = false;
                    bullet3.GetComponent<Renderer>().enabled = false;
                    buletUsed3.GetComponent<Renderer>().enabled = false;
                    if (bullet3State == 1)
                    {
                        brojacmetkova--;
                        metakint--;
                        StartCoroutine(BulletFall());
                    }
                    else if (bullet3State == 2)
                    {
                        StartCoroutine(ShellFall());
                        metakint--;
                    }
                    bullet3State = 0;
                    DragObjRev.Popunjeno = false;
                    prazniMetak = false;

                }
                else
                {
                    if (fire == false)
                    {
                        if (bullet3State == 0)
                        {
                            brojacmetkova++;
                            shell3.GetComponent<Renderer>().enabled = true;
                            metak3.GetComponent<Renderer>().enabled = true;
                            bullet3.GetComponent<Renderer>().enabled = true;
                            metak3.GetComponent<SpriteRenderer>().color = new Color(100, 100, 100);
                            bullet3State = 1;
                            DragObjRev.Popunjeno = true;
                            metakint++;
                            Puni.Play();
                            vibrate2();
                        }
                        else
                        {
                            GameObject.Find("metakdummy").SendMessage("IdleAnimMetak");
                            Debug.Log("UBACEN METAK  3");
                            Debug.Log("2 metak ++");
                        }
                    }

                    if (fire == true)
                    {
                        if (bullet3State == 2)
                        {
                            Corak.Play();
                            DragObjRev.Popunjeno = true;
                        }

                        if (bullet3State == 1)
                        {
                            fireend = true;
                            metak3.GetComponent<SpriteRenderer>().color = Color.gray;
                            buletUsed3.GetComponent<Renderer>().enabled = true;
                            bullet3State = 2;
                            ZvukPucnja();
                            flash();
                            brojacmetkova--;
                            DragObjRev.Popunjeno = true;

                        }

                        if (bullet3State == 0 && backtriger.cock == false)
                        {
                            CorakPrazni.Play();
                            DragObjRev.Popunjeno = false;
                        }
                    }

                    if (bullet3State == 0)
                    {
                        DragObjRev.Popunjeno = false;
                    }
                    else
                    {
                        DragObjRev.Popunjeno = true;
                    }
                    break;
                }
                break;
            case 150:
                if (prazniMetak == true)
                {
                    shell4.GetComponent<Renderer>().enabled = false;
                    metak4.GetComponent<Renderer>().enabled = false;
                    bullet4.GetComponent<Renderer>().enabled = false;
                    buletUsed4.GetComponent<Renderer>().enabled = false;
                    if (bullet4State == 1)
                    {
                        brojacmetkova--;
                        metakint--;
                        StartCoroutine(BulletFall());
                    }
                    else if (bullet4State == 2)
                    {
                        StartCoroutine(ShellFall());
                        metakint--;
                    }
                    bullet4State = 0;
                    DragObjRev.Popunjeno = false;
                    prazniMetak = false;

                }
                else
                {
                    if (fire == false)
                    {
                        if (bullet4State == 0)
                        {
                            shell4.GetComponent<Renderer>().enabled = true;
                            metak4.GetComponent<Renderer>().enabled = true;
                            bullet4.GetComponent<Renderer>().enabled = true;
                            metak4.GetComponent<SpriteRenderer>().color = new Color(100, 100, 100);
                            bullet4State = 1;
                            metakint++;
                            Puni.Play();
                            vibrate2();
                            brojacmetkova++;
                            DragObjRev.Popunjeno = true;
                        }
                        else
                        {
                            GameObject.Find("metakdummy").SendMessage("IdleAnimMetak");
                            Debug.Log("UBACEN METAK  4");
                        }
                    }

                    if (fire == true)
                    {
                        if (bullet4State == 2)
                        {
                            Corak.Play();
                            DragObjRev.Popunjeno = true;
                        }

                        if (bullet4State == 1)
                        {
                            fireend = true;
                            metak4.GetComponent<SpriteRenderer>().color = Color.gray;
                            buletUsed4.GetComponent<Renderer>().enabled = true;
                            bullet4State = 2;
                            ZvukPucnja();
                            flash();
                            brojacmetkova--;
                            DragObjRev.Popunjeno = true;

                        }

                        // From chamber 4 on, an empty chamber that is struck clears Popunjeno even
                        // when backtriger.cock is true; the final sync below gives the same result
                        // for an empty chamber either way.
                        if (bullet4State == 0)
                        {
                            if (backtriger.cock == false)
                            {
                                CorakPrazni.Play();
                            }
                            DragObjRev.Popunjeno = false;
                        }
                    }

                    if (bullet4State == 0)
                    {
                        DragObjRev.Popunjeno = false;
                    }
                    else
                    {
                        DragObjRev.Popunjeno = true;
                    }
                    break;
                }
                break;

            case 210:
                if (prazniMetak == true)
                {
                    shell5.GetComponent<Renderer>().enabled = false;
                    metak5.GetComponent<Renderer>().enabled = false;
                    bullet5.GetComponent<Renderer>().enabled = false;
                    buletUsed5.GetComponent<Renderer>().enabled = false;
                    if (bullet5State == 1)
                    {
                        brojacmetkova--;
                        StartCoroutine(BulletFall());
                        metakint--;
                    }
                    else if (bullet5State == 2)
                    {
                        StartCoroutine(ShellFall());
                        metakint--;
                    }
                    bullet5State = 0;
                    prazniMetak = false;
                    DragObjRev.Popunjeno = false;
                }
                else
                {

                    if (fire == false)
                    {
                        if (bullet5State == 0)
                        {
                            brojacmetkova++;
                            shell5.GetComponent<Renderer>().enabled = true;
                            metak5.GetComponent<Renderer>().enabled = true;
                            bullet5.GetComponent<Renderer>().enabled = true;
                            metak5.GetComponent<SpriteRenderer>().color = new Color(100, 100, 100);
                            bullet5State = 1;
                            metakint++;
                            Puni.Play();
                            vibrate2();
                            DragObjRev.Popunjeno = true;
                        }
                        else
                        {
                            GameObject.Find("metakdummy").SendMessage("IdleAnimMetak");
                            Debug.Log("5 metak ++");
                            Debug.Log("UBACEN METAK  5");
                        }
                    }

                    if (fire == true)
                    {
                        if (bullet5State == 2)
                        {
                            Corak.Play();
                            DragObjRev.Popunjeno = true;
                        }

                        if (bullet5State == 1)
                        {
                            fireend = true;
                            metak5.GetComponent<SpriteRenderer>().color = Color.gray;
                            buletUsed5.GetComponent<Renderer>().enabled = true;
                            bullet5State = 2;
                            ZvukPucnja();
                            flash();
                            brojacmetkova--;
                            DragObjRev.Popunjeno = true;

                        }

                        if (bullet5State == 0)
                        {
                            if (backtriger.cock == false)
                            {
                                CorakPrazni.Play();
                            }
                            DragObjRev.Popunjeno = false;
                        }
                    }


                    if (bullet5State == 0)
                    {
                        DragObjRev.Popunjeno = false;
                    }
                    else
                    {
                        DragObjRev.Popunjeno = true;
                    }
                    break;
                }
                break;
            case 270:
                if (prazniMetak == true)
                {
                    shell6.GetComponent<Renderer>().enabled = false;
                    metak6.GetComponent<Renderer>().enabled = false;
                    bullet6.GetComponent<Renderer>().enabled = false;
                    buletUsed6.GetComponent<Renderer>().enabled = false;
                    if (bullet6State == 1)
                    {
                        brojacmetkova--;
                        StartCoroutine(BulletFall());
                        metakint--;
                    }
                    else if (bullet6State==2)
                    {
                        StartCoroutine(ShellFall());
                        metakint--;
                    }
                    bullet6State = 0;
                    prazniMetak = false;
                    DragObjRev.Popunjeno = false;
                }
                else
                {
                    if (fire == false)
                    {

                        if (bullet6State == 0)
                        {

                            brojacmetkova++;
                            shell6.GetComponent<Renderer>().enabled = true;
                            metak6.GetComponent<Renderer>().enabled = true;
                            bullet6.GetComponent<Renderer>().enabled = true;
                            metak6.GetComponent<SpriteRenderer>().color = new Color(100, 100, 100);
                            bullet6State = 1;
                            metakint++;
                            Puni.Play();
                            vibrate2();
                            DragObjRev.Popunjeno = true;
                        }
                        else
                        {
                            GameObject.Find("metakdummy").SendMessage("IdleAnimMetak");
                            Debug.Log("6 metak ++");
                            Debug.Log("UBACEN METAK  6");
                        }

                    }

                    if (fire == true)
                    {
                        if (bullet6State == 2)
                        {
                            Corak.Play();
                            DragObjRev.Popunjeno = true;
                        }

                        if (bullet6State == 1)
                        {
                            fireend = true;
                            metak6.GetComponent<SpriteRenderer>().color = Color.gray;
                            buletUsed6.GetComponent<Renderer>().enabled = true;
                            bullet6State = 2;
                            ZvukPucnja();
                            flash();
                            brojacmetkova--;
                            DragObjRev.Popunjeno = true;

                        }

                        if (bullet6State == 0)
                        {
                            if (backtriger.cock == false)
                            {
                                CorakPrazni.Play();
                            }
                            DragObjRev.Popunjeno = false;
                        }

                    }


                    if (bullet6State == 0)
                    {
                        DragObjRev.Popunjeno = false;
                    }
                    else
                    {
                        DragObjRev.Popunjeno = true;
                    }
                    break;
                }
                break;

            case 330:
                // Chamber 1 is used only on a six-chamber gun; otherwise metakid becomes 30 and
                // chamber 2 is handled instead.
                if (bulletnumberInt == 6)
                {
                    if (prazniMetak == true)
                    {
                        shell1.GetComponent<Renderer>().enabled = false;
                        metak1.GetComponent<Renderer>().enabled = false;
                        bullet1.GetComponent<Renderer>().enabled = false;
                        buletUsed1.GetComponent<Renderer>().enabled = false;
                        if (bullet1State == 1)
                        {
                            brojacmetkova--;
                            metakint--;
                            StartCoroutine(BulletFall());
                        }
                        else if (bullet1State == 2)
                        {
                            StartCoroutine(ShellFall());
                            metakint--;
                        }
                        bullet1State = 0;
                        prazniMetak = false;
                        DragObjRev.Popunjeno = false;
                    }
                    else
                    {
                        if (fire == false)
                        {
                            if (bullet1State == 0)
                            {
                                brojacmetkova++;
                                shell1.GetComponent<Renderer>().enabled = true;
                                metak1.GetComponent<Renderer>().enabled = true;
                                bullet1.GetComponent<Renderer>().enabled = true;
                                metak1.GetComponent<SpriteRenderer>().color = new Color(100, 100, 100);
                                bullet1State = 1;
                                metakint++;
                                Puni.Play();
                                vibrate2();
                                DragObjRev.Popunjeno = true;
                            }
                            else
                            {
                                GameObject.Find("metakdummy").SendMessage("IdleAnimMetak");
                                Debug.Log("6 metak +reset+");
                                Debug.Log("UBACEN METAK  1");
                            }
                        }

                        if (fire == true)
                        {
                            if (bullet1State == 2)
                            {
                                Corak.Play();
                                DragObjRev.Popunjeno = true;
                            }
                            if (bullet1State == 1)
                            {
                                fireend = true;
                                metak1.GetComponent<SpriteRenderer>().color = Color.gray;
                                buletUsed1.GetComponent<Renderer>().enabled = true;
                                bullet1State = 2;
                                ZvukPucnja();
                                flash();
                                brojacmetkova--;
                                DragObjRev.Popunjeno = true;

                            }

                            if (bullet1State == 0)
                            {
                                DragObjRev.Popunjeno = false;
                                if (backtriger.cock == false)
                                {
                                    CorakPrazni.Play();
                                }
                            }
                        }
                    }
                }
                else
                {
                    metakid = 30;
                    ugaoSingle();
                    Debug.Log(" ++");
                }

                // After either branch, Popunjeno follows chamber 1's state, even when the call
                // went to chamber 2 through the fallback.
                if (bullet1State == 0)
                {
                    DragObjRev.Popunjeno = false;
                }
                else
                {
                    DragObjRev.Popunjeno = true;
                }
                break;


            // 0 falls back to 30 (chamber 2); afterwards Popunjeno is false if any of the six
            // chambers is empty, replacing chamber 2's own result.
            case 0:
                metakid = 30;
                Debug.Log("0 !?");
                ugaoSingle();
                if (bullet1State == 0 || bullet2State == 0 || bullet3State == 0 || bullet4State == 0 || bullet5State == 0 || bullet6State == 0)
                {
                    DragObjRev.Popunjeno = false;
                }
                else
                {
                    DragObjRev.Popunjeno = true;
                }
                break;
        }
    }












	/// <summary>
	/// Loading request: switch to the load path, then restart metakwait, which acts one frame
	/// later. The named Stop and Start pair leaves at most one metakwait pending, so several calls
	/// within one frame produce one step.
	/// </summary>
	public void metakplus()
	{
		fire = false;
		StopCoroutine ("metakwait");
		StartCoroutine ("metakwait");
	}
   	IEnumerator metakwait ()
	{
		yield return null;

        if (singleShot == false)
        {

			// Multi-chamber step: add 60 to metakid, with a wrap to 60. Five chambers wrap at 300
			// or above, so 300 goes to 60 and 360 is never reached from here; six chambers wrap
			// only above 300, so 300 goes to 360 and 360 goes to 60. ugao then loads that chamber
			// or searches onward.
			if (bulletnumber == 5)
			{
				if (metakid >= 300)
				{
					metakid = 60;
					ugao ();
				} else
				{
					metakid = metakid + 60;
					ugao ();
				}
			}
			else if(bulletnumber == 6)
			{
				if (metakid > 300)
				{
					metakid = 60;
					ugao ();
				} else
				{
					metakid = metakid + 60;
					ugao ();
				}
			}
        }
        else{


            // Single-chamber mode does not step metakid; bulletnumber 6 routes to ugaoSingle and 5
            // to ugao, whatever metakid holds.
            if (bulletnumber == 6)
            {
                if (metakid > 300)
                {
                    ugaoSingle();
                }
                else
                {
                    ugaoSingle();
                }
            }
            else if (bulletnumber == 5)
            {
                if (metakid >= 300)
                {
                    ugao();
                }
                else
                {
                    ugao();
                }
            }
        }

		

    }

	/// <summary>
	/// Fire request. trigger is set and fireend cleared on every call, but the strike only goes
	/// through when lockSC.locktrig is false, and in singleShot mode it also needs
	/// backtriger.backtrig1. fire stays true afterwards, so later ugao calls take the firing path
	/// until metakplus sets it to false.
	/// </summary>
	public void metakminus(){
        metakminustrig = false;

		trigger = true;
		fireend = false;
        if (lockSC.locktrig == false)
        {
            fire = true;
			fireend = false;
            if (singleShot == false)
            {
                ugao();
            }
            else
            {
            	if (backtriger.backtrig1 == true)
            	{
            		ugao();
				} 

            }

        }
	}

	IEnumerator firewait ()
	{
		yield return new WaitForSeconds (0.57f);
	}

	/// <summary>
	/// Full reload request; the refill itself happens in moonwait 0.1 s later.
	/// </summary>
	public void moon()
	{
		StartCoroutine ("moonwait");;
	}
	IEnumerator moonwait ()
	{
		// After 0.1 s every chamber is shown loaded and set live, and both counters become 6,
		// whatever bulletnumberInt is and whatever was fired before.
		yield return new WaitForSeconds (0.1f);
		metak1.GetComponent<Renderer>().enabled = true;
		metak1.GetComponent<SpriteRenderer>().color = Color.white;
		metak2.GetComponent<Renderer>().enabled = true;
		metak2.GetComponent<SpriteRenderer>().color = Color.white;
		metak3.GetComponent<Renderer>().enabled = true;
		metak3.GetComponent<SpriteRenderer>().color = Color.white;
		metak4.GetComponent<Renderer>().enabled = true;
		metak4.GetComponent<SpriteRenderer>().color = Color.white;
		metak5.GetComponent<Renderer>().enabled = true;
		metak5.GetComponent<SpriteRenderer>().color = Color.white;
		metak6.GetComponent<Renderer>().enabled = true;
		metak6.GetComponent<SpriteRenderer>().color = Color.white;


		bullet1.GetComponent<Renderer>().enabled = true;
		moonpuni.Play ();
		bullet2.GetComponent<Renderer>().enabled = true;
		bullet3.GetComponent<Renderer>().enabled = true;
		bullet4.GetComponent<Renderer>().enabled = true;
		bullet5.GetComponent<Renderer>().enabled = true;
		bullet6.GetComponent<Renderer>().enabled = true;

		shell1.GetComponent<Renderer>().enabled = true;
		shell2.GetComponent<Renderer>().enabled = true;
		shell3.GetComponent<Renderer>().enabled = true;
		shell4.GetComponent<Renderer>().enabled = true;
		shell5.GetComponent<Renderer>().enabled = true;
		shell6.GetComponent<Renderer>().enabled = true;

        buletUsed1.GetComponent<Renderer>().enabled =true;
        buletUsed2.GetComponent<Renderer>().enabled = true;
        buletUsed3.GetComponent<Renderer>().enabled = true;
        buletUsed4.GetComponent<Renderer>().enabled = true;
        buletUsed5.GetComponent<Renderer>().enabled = true;
        buletUsed6.GetComponent<Renderer>().enabled = true;
        // The used markers end up hidden because every chamber is now live.
        buletUsed1.GetComponent<Renderer>().enabled = false;
        buletUsed2.GetComponent<Renderer>().enabled = false;
        buletUsed3.GetComponent<Renderer>().enabled = false;
        buletUsed4.GetComponent<Renderer>().enabled = false;
        buletUsed5.GetComponent<Renderer>().enabled = false;
        buletUsed6.GetComponent<Renderer>().enabled = false;

        bullet1State = 1;
		bullet2State = 1;
		bullet3State = 1;
		bullet4State = 1;
		bullet5State = 1;
		bullet6State = 1;
		metakint = 6;
        brojacmetkova = 6;

		// Clearing barell lets unlimited ammo keep refilling; moontrig is cleared here as well as
		// in Update.
		barell = false;
		moontrig = false;
		
	}


	/// <summary>
	/// Unload request. Multi-chamber guns run emptywait, which clears all six chambers; singleShot
	/// guns run emptywaitSingle, which removes only the chamber metakid names. Each coroutine is
	/// restarted by name, so only one copy runs at a time.
	/// </summary>
	public void empty()
	{
        if (singleShot == false)
        {
            StopCoroutine("emptywait");
            StartCoroutine("emptywait");
        }
        else
        {
            StopCoroutine("emptywaitSingle");
            StartCoroutine("emptywaitSingle");
        }
    }
    private int RanRangeSnd;
    public static bool ubacenMetak;
    /// <summary>
    /// Set by emptywaitSingle and read and cleared by ugaoSingle, where it turns the call into a
    /// removal.
    /// </summary>
    public static bool prazniMetak;
    IEnumerator emptywaitSingle()
    {
        yield return new WaitForSeconds(0.02f);
        prazniMetak = true;
        ugaoSingle();

    }

    /// <summary>
    /// Staged unloading: the live round models vanish at once, then every 0.07 s one more chamber's
    /// sprite and used marker are hidden, chamber 1 first. After about 0.42 s the states, shells
    /// and both counters reset. Until that last step the states still describe the old contents, so
    /// a load or a shot during the sequence sees the old chambers.
    /// </summary>
    IEnumerator emptywait ()
	{
		bullet1.GetComponent<Renderer>().enabled = false;
		bullet2.GetComponent<Renderer>().enabled = false;
		bullet3.GetComponent<Renderer>().enabled = false;
		bullet4.GetComponent<Renderer>().enabled = false;
		bullet5.GetComponent<Renderer>().enabled = false;
		bullet6.GetComponent<Renderer>().enabled = false;
		yield return new WaitForSeconds (0.07f);
		metak1.GetComponent<Renderer>().enabled = false;
        buletUsed1.GetComponent<Renderer>().enabled = false;
        yield return new WaitForSeconds (0.07f);
		metak2.GetComponent<Renderer>().enabled = false;
        buletUsed2.GetComponent<Renderer>().enabled = false;
        yield return new WaitForSeconds (0.07f);
		metak3.GetComponent<Renderer>().enabled = false;
        buletUsed3.GetComponent<Renderer>().enabled = false;
        yield return new WaitForSeconds (0.07f);
		metak4.GetComponent<Renderer>().enabled = false;
        buletUsed4.GetComponent<Renderer>().enabled = false;
        yield return new WaitForSeconds (0.07f);
		metak5.GetComponent<Renderer>().enabled = false;
        buletUsed5.GetComponent<Renderer>().enabled = false;
        yield return new WaitForSeconds (0.07f);
		metak6.GetComponent<Renderer>().enabled = false;
        buletUsed6.GetComponent<Renderer>().enabled = false;

        bullet1State = 0;
		bullet2State = 0;
		bullet3State = 0;
		bullet4State = 0;
		bullet5State = 0;
		bullet6State = 0;
		shell1.GetComponent<Renderer>().enabled = false;
		shell2.GetComponent<Renderer>().enabled = false;
		shell3.GetComponent<Renderer>().enabled = false;
		shell4.GetComponent<Renderer>().enabled = false;
		shell5.GetComponent<Renderer>().enabled = false;
		shell6.GetComponent<Renderer>().enabled = false;
		barell = false;
		metakint = 0;
        brojacmetkova = 0;



	}
		
	public void eff ()
	{
		// Plays the eff_pucaj particle system found under this object's parent, then calls
		// _initScript_globalVar.a_PucajnEfekti; any exception from that call is caught and
		// discarded, so eff still returns normally.
		transform.parent.Find("eff_pucaj").GetComponent<ParticleSystem>().Play();
		
		try {
			_initScript_globalVar.a_PucajnEfekti();
		}
		catch (System.Exception ) {}
	}

	/// <summary>
	/// Runs for each live shot from ugao and ugaoSingle: it sends eff to the object named trigger,
	/// counts the shot in P and plays the gunshake clip on GlavniGO's Animation.
	/// </summary>
	public void flash ()
	{
		GameObject.Find ("trigger").SendMessage ("eff");
		P++;
		GlavniGO.GetComponent <Animation> ().Play ("gunshake");
		Debug.Log ("!!!!!   TRZAJ  !!!!!");
        Debug.Log("Blic");
        Debug.Log("vib1");
		
	}

	/// <summary>
	/// Only writes a log line; it is called after each round loads.
	/// </summary>
	public void vibrate2 ()
	{
		Debug.Log("vib2");
	}




	

}
