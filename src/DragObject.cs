/*
 * Lets the player drag a round onto a gun barrel and load it. Dragging moves the object under the
 * pointer, and touching a collider tagged "cev" sets entered. On release, OnMouseUp calls
 * UbaciMetak, which chooses the immediate or delayed load animation, increments bulletsNo.Bullets
 * and starts a sound coroutine. That coroutine waits, may cycle the LoadingGate1 animator, plays
 * the sound through zvukPatrona, and then AnimatorOff replays GranSpawn and clears animRun.
 * Because animRun, prstDole, grIn and ShakePozvan are static, every DragObject instance sees the
 * same values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;

public class DragObject : MonoBehaviour
{
	public Vector2 initialPosition;
	/// <summary>
	/// Start sets this to initialPosition divided by 1.8, so (3.6, 1.8) becomes (2, 1).
	/// </summary>
	private Vector2 initialPosition43;
	/// <summary>
	/// OnMouseDrag sets this. UbaciMetak uses it to choose the immediate load (GranUlazi) over the
	/// delayed one (GranUlazi2), and every load or reject path clears it.
	/// </summary>
	private bool MousePress;
	private Vector3 objPosition;
	private Vector3 scaledPos;
	private Vector2 scaledPos43;
	private Vector2 scaledPosMir;
	private Vector2 scaledPosMir43;
	/// <summary>
	/// True while the object overlaps a "cev" collider. OnMouseUp loads a round only when it is
	/// true.
	/// </summary>
	private bool entered;
	public float toScalePos;
	public static bool prstDole;
	public AudioClip grenadeIn;
	private AudioSource grA;
	public static bool grIn = false;
	/// <summary>
	/// Depth from the camera: dragging uses distance - 1.5 and scaledPos uses distance - 21.5.
	/// </summary>
	public float distance = 20.0f;
	/// <summary>
	/// Static, so a load running on any instance blocks loading on all of them until AnimatorOff
	/// clears it.
	/// </summary>
	public static bool animRun;
	public AudioClip PatronOff;
	public bool leverAction;
	public bool breakGun;
	private Vector2 scaledPos2D;
	
	private GameObject MetakCev;
	
	/// <summary>
	/// Once true, zvukPatrona stops sending InstShake, and nothing in this class sets it back to
	/// false.
	/// </summary>
	public static bool ShakePozvan;
	public bool launcher;
		
	void Start ()
	{
	
	// When ammo is unlimited and the count is empty, 1 is passed to set_bulets on the gui_bullets
	// object's bulletsNo. OnEnable repeats this check.
	if (main_init._unlimitAmmo && bulletsNo.Bullets==0)
	{
	GameObject guiBullets = GameObject.Find("gui_bullets");
	bulletsNo bulletCount = guiBullets.GetComponent<bulletsNo>();
	bulletCount.set_bulets(1);
	}
	
		
		if (breakGun)
		{MetakCev = GameObject.Find("MetakCev");}
		
		MousePress = false;
		initialPosition43 = initialPosition / 1.8f;
		animRun = false;
		prstDole = false;
		grIn = false;
		grA = GetComponent<AudioSource>();
		// With initialPosition (2, 1), toScalePos 0.5 and distance 20, scaledPos is (1, 0.5,
		// -1.5).
		scaledPos2D = initialPosition * toScalePos;
		scaledPos = new Vector3(scaledPos2D.x, scaledPos2D.y, distance - 21.5f);
        scaledPos43 = initialPosition43 * toScalePos;
	}
		
	void OnEnable()
	{
		animRun = false;
		MousePress = false;
		GetComponent<Animation>().Play("GranSpawn");
		
		if (main_init._unlimitAmmo && bulletsNo.Bullets==0)
	{
	GameObject guiBullets = GameObject.Find("gui_bullets");
	bulletsNo bulletCount = guiBullets.GetComponent<bulletsNo>();
	bulletCount.set_bulets(1);
	}
	
	StartCoroutine(CheckPitch());
		
	}
	
	IEnumerator CheckPitch()
	{
		// After a short wait, the pitch follows Time.timeScale with a floor of 0.4. A timeScale of
		// 0.7 gives pitch 0.7, and 0.2 gives 0.4.
		yield return new WaitForSeconds(0.05f);
		grA = GetComponent<AudioSource>();
		grA.pitch= Time.timeScale;
		if (Time.timeScale<0.4f){grA.pitch=0.4f;}
	}
	
	void PrstGore()
	{
		
		prstDole = false;	
		
	}
			void OnMousePress()
    {
       // The Animator is switched off at the press only while grIn is still false.
       if (!grIn) {GetComponent<Animator>().enabled = false;}
		prstDole = true;
    }

    void OnMouseDrag()
    {		
		MousePress = true;
		Vector3 vMouse = new Vector3(Input.mousePosition.x, Input.mousePosition.y, distance - 1.5f);
		Vector3 vTouchPosWorld = Camera.main.ScreenToWorldPoint(vMouse);
		this.transform.position = vTouchPosWorld;

		prstDole = true;
    }
		
	void OnTriggerEnter(Collider other) 
	{	
		
		if (other.gameObject.tag == "cev"){
			
			// A breakGun counts the contact only while swipeLockShotgun.locked is set.
			if (!breakGun)
			{
				entered = true;
			}
			else
			{
				if (swipeLockShotgun.locked)
				{
					entered = true;
				}
				else
				{
					Debug.Log("OTVORI PUSKU UNLOCK ");
				}
				
			}
			
			
			Debug.Log("entered je " + entered );
			}
		
		
	}
	
	void OnTriggerExit(Collider other) 
	{	
		// Leaving a "cev" collider clears entered, so a release outside the barrel is rejected in
		// OnMouseUp.
		if (other.gameObject.tag == "cev") entered = false;
		
		Debug.Log("entered je " + entered );
		
	}
	
		/// <summary>
		/// Immediate load: the round is counted at once, and ZvukOdmah finishes the sequence.
		/// </summary>
		void UlaziOdmah()
	{		
				
				GetComponent<Animation>().Play("GranUlazi");
				
				StartCoroutine(ZvukOdmah());
				MousePress = false;

				bulletsNo.Bullets++;
                    entered = false;
					animRun = true;
	
	}
	
		/// <summary>
		/// Delayed load: like UlaziOdmah, but it plays GranUlazi2 and uses ZvukKasni's longer wait.
		/// </summary>
		void UlaziSaKasnjenjem()
	{
				
				GetComponent<Animation>().Play("GranUlazi2");
				
				StartCoroutine(ZvukKasni());
				
				MousePress = false;
				
				bulletsNo.Bullets++;
                    entered = false;
					animRun = true;
	}
	
	
			void UbaciMetak()
	{
		// While a load is running, the only effect is the PatronOff sound.
		if (!animRun)
		{
		
			if (MousePress)
				{
					
					if (!launcher){UlaziOdmah();}
					else 
						{
						// A launcher loads only while gizmoShotgun.desno is set and rejects the
						// round otherwise.
						if (gizmoShotgun.desno)
						{
							UlaziOdmah();
						}
						else
						{
							NeIdeAnim();
						}
						
						}
				
				}	
				
				else
				
				{
					if (!breakGun)
					{
					if (!launcher){UlaziSaKasnjenjem();}
					else 
						{
						if (gizmoShotgun.desno)
						{
							UlaziSaKasnjenjem();
						}
						else
						{
							NeIdeAnim();
						}
						
						}
					
					}
					else
					{
						// A breakGun released without a drag loads only while
						// swipeLockShotgun.locked is set. Otherwise it plays PatronOff and returns
						// to GranSpawn.
						if (swipeLockShotgun.locked)
						{
							GetComponent<Animation>().Play("GranUlazi2");
				
				StartCoroutine(ZvukKasni());
				animRun=true;
				MousePress = false;
				
				bulletsNo.Bullets++;
                    entered = false;			
						}
						
						else
						{
							grA.PlayOneShot(PatronOff);
							GetComponent<Animation>().Play("GranSpawn");
							MousePress = false;
						}
						
					}
				}
				
				}
						
		else
		{
		
		grA.PlayOneShot(PatronOff);
		
		}
		
	}
	
	/// <summary>
	/// Example for a lever action without breakGun: after 0.5 s the gate opens, after 0.21 s more
	/// it closes, and the sound plays at 0.71 s. AnimatorOff then adds 0.75 s, so animRun clears
	/// about 1.46 s in.
	/// </summary>
	IEnumerator ZvukOdmah()
	{
	
	yield return new WaitForSeconds(0.5f);
	
	
	
	if (leverAction)
	{
		// The gate step is skipped when no LoadingGate1 object exists.
		if (GameObject.Find("LoadingGate1")!=null)
		{
		GameObject.Find("LoadingGate1").GetComponent<Animator> ().Play ("gateOpen");
		Debug.Log("gateOpen" );
		yield return new WaitForSeconds(0.21f);

		GameObject.Find("LoadingGate1").GetComponent<Animator> ().Play ("gateClosed");
		Debug.Log("gateClosed" );
		
		}
	}
	
	if (breakGun)
		
		{
			yield return new WaitForSeconds(0.18f);
		}
		
	
	zvukPatrona(); 
	
	StartCoroutine(AnimatorOff());
	
	}
	
	IEnumerator ZvukKasni()
	{
	// Unlike ZvukOdmah, this path adds no extra wait for breakGun.
	yield return new WaitForSeconds(1.05f);
	
	if (leverAction)
	{
		if (GameObject.Find("LoadingGate1")!=null)
		{
		GameObject.Find("LoadingGate1").GetComponent<Animator> ().Play ("gateOpen");
		yield return new WaitForSeconds(0.21f);
		GameObject.Find("LoadingGate1").GetComponent<Animator> ().Play ("gateClosed");
		
		}
	}
	
	zvukPatrona(); 
	
	StartCoroutine(AnimatorOff());
	
	}
	
			/// <summary>
			/// Until this clears animRun, 0.35 s later or 0.75 s later for a lever action,
			/// UbaciMetak and DodajMetak refuse new rounds.
			/// </summary>
			IEnumerator AnimatorOff()
	{
	
	yield return new WaitForSeconds(0.35f);
	if (leverAction)
	{
	yield return new WaitForSeconds(0.4f);
	}
	GetComponent<Animation>().Play("GranSpawn");
	
	animRun = false;
	}
	
	
	    void zvukPatrona() 
	{
        grA.PlayOneShot(grenadeIn);
		if (!ShakePozvan)
			{
			ShakePozvan=true;
			GameObject.Find("rel_button").SendMessage("InstShake");
			}
			
			
			
			// MetakCev is looked up in Start only when breakGun is set, and the same flag guards
			// its use here.
			if (breakGun)
			{MetakCev.GetComponent<SpriteRenderer>().enabled = true;} 

	}
	
			void DodajMetak()
	{ 
		
		prstDole = true;
		
		if (!animRun)
		{
		
			// For example, with max_bullets 5, a count of 5 still accepts one more round once
			// gizmoShotgun.OnceReloaded is set.
			if (bulletsNo.Bullets < bulletsNo.max_bullets)
			{
					if (!launcher){UbaciMetak();}
						else 
						{
						if (gizmoShotgun.desno)
						{
							UbaciMetak();
						}
						else
						{
							NeIdeAnim();
						}
						
						}
					Debug.Log("PATRONA USLA   1");
				}
			
			else if (gizmoShotgun.OnceReloaded && bulletsNo.Bullets < bulletsNo.max_bullets+1)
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
                prstDole = false;

                if (entered == true)
                {
                    if (bulletsNo.Bullets < bulletsNo.max_bullets)
                    {
						UbaciMetak();
						Debug.Log("PATRONA USLA   1");
                    }
                    
					else if (gizmoShotgun.OnceReloaded && bulletsNo.Bullets < bulletsNo.max_bullets+1 && gizmoShotgun.desno)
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
		/// Rejects the round: it clears MousePress, plays PatronOff and sends the object back to
		/// GranSpawn.
		/// </summary>
		private void NeIdeAnim()
		{
					MousePress = false;
					grA.PlayOneShot(PatronOff);
					GetComponent<Animation>().Play("GranSpawn");
			
		}
		
	IEnumerator GrenadeSnd()
	{
		
		yield return new WaitForSeconds(0.45f);
		
		

	}
	
		/// <summary>
		/// After 0.33 s it sets grIn, shows the gPart sprite, writes "1/1" to txt_bullets_num, and
		/// clears animRun and entered.
		/// </summary>
		IEnumerator ShowgParts() 
	{
		
		yield return new WaitForSeconds(0.33f);
		grIn = true;
        GameObject.Find("gPart").GetComponent<SpriteRenderer>().enabled = true; 

        GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "1/1";
        animRun = false;
        entered = false;
		
	}
	
}
