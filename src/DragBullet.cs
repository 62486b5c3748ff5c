/*
 * Lets the player drag an object onto a trigger tagged "cev" and drop it there to add one to
 * bulletsNo.Bullets, with an insert animation and a delayed sound. OnMouseDrag moves it under the
 * cursor and sets MousePress, the trigger callbacks track entered, and OnMouseUp checks entered
 * and capacity before calling UbaciMetak or NeIdeAnim. The static animRun blocks further inserts
 * until AnimatorOff ends the sound chain. Start and OnEnable raise an empty count to one when
 * main_init._unlimitAmmo is set.
 */
using UnityEngine;
using System.Collections;

public class DragBullet : MonoBehaviour {
	public Vector2 initialPosition; // initial bullet position
    private Vector2 initialPosition43;
	/// <summary>
	/// True after a drag since the last enable or insert; UbaciMetak uses it to pick the faster
	/// GranUlazi sequence over GranUlazi2.
	/// </summary>
	private bool MousePress;
	private Vector3 objPosition;
	private Vector3 scaledPos;
	private Vector2 scaledPos43;
	private Vector2 scaledPosMir;
    private Vector2 scaledPosMir43;
    public float distance = 20.0f;
	/// <summary>
	/// Set while overlapping a collider tagged "cev"; OnMouseUp inserts only when it is true, and
	/// each insert clears it.
	/// </summary>
	private bool entered; 
	public float toScalePos;

    //Granata
    public static bool grIn;
    /// <summary>
    /// These statics, like grIn above, are shared by every instance, so the animRun lock holds
    /// across all of them.
    /// </summary>
    public static bool prstDole;
    public AudioClip grenadeIn;
    private AudioSource grA;
    public static bool animRun;
    public AudioClip PatronOff;
    private Vector2 scaledPos2D;


    void Start () {
        if (main_init._unlimitAmmo && bulletsNo.Bullets == 0)
        {
            GameObject myBull = GameObject.Find("gui_bullets");
            bulletsNo mb = myBull.GetComponent<bulletsNo>();
            mb.set_bulets(1);
            Debug.Log("ubacen metak start");
        }
        MousePress = false;
        
        initialPosition43 = initialPosition / 1.8f;
        animRun = false;
        prstDole = false;
        grIn = false;
        grA = GetComponent<AudioSource>();

        scaledPos2D = initialPosition * toScalePos;
        scaledPos = new Vector3(scaledPos2D.x, scaledPos2D.y, distance - 21.5f);
        scaledPos43 = initialPosition43 * toScalePos;
    }

    void OnEnable() {
        animRun = false;
        MousePress = false;
        GetComponent<Animation>().Play("GranSpawn");
        if (main_init._unlimitAmmo && bulletsNo.Bullets == 0)
        {
            GameObject myBull = GameObject.Find("gui_bullets");
            bulletsNo mb = myBull.GetComponent<bulletsNo>();
            mb.set_bulets(1);
        }
        StartCoroutine(CheckPitch());
    }

    /// <summary>
    /// Matches the audio pitch to Time.timeScale after a 0.05 second delay so slowed time slows the
    /// sounds, with 0.4 as the floor: a time scale of 0.25 gives pitch 0.4.
    /// </summary>
    IEnumerator CheckPitch() {
        yield return new WaitForSeconds(0.05f);
        grA = GetComponent<AudioSource>();
        grA.pitch = Time.timeScale;
        if (Time.timeScale < 0.4f)
        {
            grA.pitch = 0.4f;
        }
    }
    void PrstGore()
    {
        prstDole = false;
    }

    void OnMousePress()
    {
        if (!grIn)
        {
            GetComponent<Animator>().enabled = false;
        }
        prstDole = true;
    }

    void OnMouseDrag() {
        MousePress = true;
        // The z value is the depth from the camera, so with distance 20 the object follows the
        // cursor 18.5 units in front of it.
        Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, distance - 1.5f);
        Vector3 objPos = Camera.main.ScreenToWorldPoint(mousePos);
        transform.position = objPos;
        prstDole = true;
    }

	void OnTriggerEnter (Collider other)
	{   
        
        if (other.gameObject.tag == "cev")
        {
            entered = true;
            Debug.Log("entered je " + entered);
        }
    }

 void OnTriggerExit (Collider other)
	{
		if (other.gameObject.tag == "cev") entered = false;
        Debug.Log("entered je " + entered);
	}

    void UbaciMetak()
    {
        if (!animRun)
        {
            if (MousePress)
            {
                GetComponent<Animation>().Play("GranUlazi");
                StartCoroutine(ZvukOdmah());
                animRun = true;
            }
            else
            {
                GetComponent<Animation>().Play("GranUlazi2");
                StartCoroutine(ZvukKasni());
                animRun = true;
            }
            MousePress = false;
            // The count rises at once, 1.25 or 1.8 seconds before the insert sound plays.
            bulletsNo.Bullets = bulletsNo.Bullets + 1;
            entered = false;
        }
        else
        {
            grA.PlayOneShot(PatronOff);
        }
    }

    /// <summary>
    /// Dragged inserts sound after 1.25 seconds and unlock at 1.7; undragged ones sound at 1.8 and
    /// unlock at 2.25, counting AnimatorOff's 0.45.
    /// </summary>
    IEnumerator ZvukOdmah()
    {
        yield return new WaitForSeconds(1.25f);
        zvukPatrona();
        StartCoroutine(AnimatorOff());
    }

    IEnumerator ZvukKasni()
    {
        yield return new WaitForSeconds(1.8f);
        zvukPatrona();
        StartCoroutine(AnimatorOff());
    }

    IEnumerator AnimatorOff()
    {
        yield return new WaitForSeconds(0.45f);
        GetComponent<Animation>().Play("GranSpawn");
        animRun = false;
        entered = false;
    }

    void zvukPatrona()
    {
        grA.PlayOneShot(grenadeIn);
    }

    /// <summary>
    /// Applies the same capacity rule as OnMouseUp without needing entered, and when full plays
    /// GranSpawn and PatronOff.
    /// </summary>
    private void DodajMetak(){
        if (!animRun)
        {
            if (bulletsNo.Bullets < bulletsNo.max_bullets)
            {
                UbaciMetak();
                Debug.Log("PATRONA USLA   1");
            }
            else if (gizmo.OnceReloaded && bulletsNo.Bullets < (bulletsNo.max_bullets + 1))
            {
                UbaciMetak();
                Debug.Log("PATRONA USLA   2");
            }
            else
            {
                GetComponent<Animation>().Play("GranSpawn");
                grA.PlayOneShot(PatronOff);
                Debug.Log("PATRONA Puna");
            }
        }
        else
        {
            grA.PlayOneShot(PatronOff);
        }
    }

	void OnMouseUp()
	{
        
	    //--RELOAD--
        prstDole = false;
		// One bullet over max_bullets is allowed once gizmo.OnceReloaded is set: with max_bullets
		// 5 and Bullets 5 the insert happens only if OnceReloaded is true, raising Bullets to 6.
		if(entered == true){
            //-----DODAJ PATRON -----
            if (bulletsNo.Bullets < bulletsNo.max_bullets)
            {
                UbaciMetak();
                Debug.Log("PATRONA USLA   1");
            }
            else if (gizmo.OnceReloaded && bulletsNo.Bullets < (bulletsNo.max_bullets + 1))
            {
                    UbaciMetak();
                Debug.Log("PATRONA USLA   2");
                }
                else
                {
                    NeIdeAnim();
                Debug.Log("PATRONA USLA   else");
                }
            }
            else
            {
                NeIdeAnim();
            }
	}
	/// <summary>
	/// A rejected drop clears MousePress, so the next drop uses GranUlazi2 unless dragged again,
	/// and plays PatronOff with GranSpawn.
	/// </summary>
	private void NeIdeAnim()
	{
        MousePress = false;
        grA.PlayOneShot(PatronOff);
        GetComponent<Animation>().Play("GranSpawn");
	}

}
