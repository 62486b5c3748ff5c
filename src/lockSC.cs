/*
 * Toggles a lock between open and closed on each click and keeps the state in the static locktrig,
 * which gunempty, metakload and moon check before acting. Opening starts the NeedHelp prompt, may
 * call main_init.SarzerReklama, steps guncontrol.metakid down and plays the open animations of
 * every variant flag that is set. Closing stops the prompt, steps metakid back up and plays the
 * close animations of only the first set flag, in the order lockColt, lockSlide, lockRotate,
 * lockSingle.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class lockSC : MonoBehaviour {
	
    private Transform player;
    
    /// <summary>
    /// Set once NeedHelp has counted three runs; only Start clears it, so later openings show no
    /// prompt.
    /// </summary>
    private bool stopHelp;
    
    public Vector2 helpPosition;
    
    private int chambertrig;
    
    /// <summary>
    /// Number of NeedHelp runs that got past their 0.5 s wait.
    /// </summary>
    private int P;
    
    public AudioSource BurenceOtv;
    public AudioSource BurenceZat;
	
	public static int chamberint;

    public GameObject chamberObj;
		
    public bool lockRotate;
	
    public static bool rotate;
	
	public bool lockColt;
	
	public bool lockSlide;
	
	public bool lockSingle;
	
	
    public static bool locktrig;
	
	public static bool prstDole;

	public bool BarrelSplit;

	
	private Animator anime;
	private Animator lockanime;
	

	// Use this for initialization

	void Start () 
	{
	// All static flags are reset here, so the lock always begins closed. When neither lockSingle
	// nor lockColt is set, the chamber animator begins in chamberstop.
	rotate = false;
	
	stopHelp = false;
	
	locktrig = false;
	prstDole = false;
	
	BurenceZat.Play();
	
	anime=chamberObj.GetComponent<Animator>();	
	lockanime=GetComponent<Animator>();
	
	P = 0;
		
		
		if (!lockSingle)
		  {
			if (!lockColt)
			  {
				if (locktrig == false)
		          {	
		             anime.Play("chamberstop");
		          }
				else
		          {
		           anime.Play("chamberstart");
		          }
			  }
		  }
		else
		  {
		    lockanime.Play("locksingleBack");
		  }
		
		
		 
	}
	
	/// <summary>
	/// Lets the toggle run without a mouse click.
	/// </summary>
	void LockState()
	{
		OnMouseDown();
	}
	
	
	
	void OnMouseUp()
	{
	  prstDole = false;
	}
	
	void OnMouseDown()
	{
	
	prstDole = true;
    
	
    
	
	if (locktrig == false)
	{
		
		StartCoroutine("NeedHelp");
		
        BurenceOtv.Play();
		
		// Once guncontrol.NoOfShots reaches 24, opening calls main_init.SarzerReklama and zeroes
		// the count.
		if (guncontrol.NoOfShots >= 24)
		  {
		    main_init.SarzerReklama();
			guncontrol.NoOfShots = 0;
		  }
		
		// With lockSingle set, metakid is left unchanged on both opening and closing.
		if (!lockSingle)
		  {
		    // metakid steps down by 60 on open and up by 60 on close, wrapping 60 and 360 into each other.
		    // So 120 opens to 60, 60 opens to 360, 300 closes to 360, and 360 closes to 60.
		    if (guncontrol.metakid > 60)
		  	  {
				 guncontrol.metakid = guncontrol.metakid - 60; 
		   	  }
		 	 else
		   	  {
				 guncontrol.metakid = 360; 
		     }
		  }

			
		
		// These variant blocks are separate ifs, so every set flag runs on opening; closing uses
		// an else-if chain and runs only the first.
		if (lockColt == true)
		  {
			  Debug.Log("coltlock");
			  
			  // With buildPressed and brojacmetkova above 0, opening sets _rotateRev.mnozilac to
			  // 3.1 and clears animReady. Closing restores 0.97 and sets animReady only under the
			  // same two conditions.
			  if (main_init.buildPressed == true && guncontrol.brojacmetkova > 0)
	            {
		         _rotateRev.mnozilac = 3.1f;
                _rotateRev.animReady = false;
				 Debug.Log("SPEED DOWN PROSAO");
	            }
			  
			  
			  if (guncontrol.brojacmetkova > 0)
	            {
		         GameObject.Find("Gauge").GetComponent<Animator>().Play("gaugeOff");
	            }
			  
			  
		              chambertrig = 1;
		              locktrig = true;
		              anime.Play("chamberstart");
		              lockanime.Play("lockcolt");
		  }

        if (lockSlide == true)
		  {
			 Debug.Log("slidelock");
		
			  locktrig = true;
			  chambertrig = 1;
			  lockanime.Play("lockstart");
              anime.Play("chamberstop");
		  }
		
		
		if(lockRotate == true)
		  {
		    chambertrig = 1;
		    locktrig = true;
		    anime.Play("chamberstart");
		    lockanime.Play("lockrotate");
		    rotate = true;
		    Debug.Log("Burence spusteno");
 		  }
		
		if(lockSingle == true)
		  {
		    chambertrig = 1;
		    locktrig = true;
		    lockanime.Play("locksingle");
		    Debug.Log("!! locksingle  !!");
		  }
		
	}
	else
	{
		
		
		StopCoroutine("NeedHelp");
		guncontrol.helpAnimRun = false;
		BurenceZat.Play();
		
		
		if (!lockSingle)
		  {
		    if (guncontrol.metakid < 360)
		  	  {
			     guncontrol.metakid = guncontrol.metakid + 60; 
		      }
		    else
		      {
				guncontrol.metakid = 60; 
		      }
		  }	
		
		if (lockColt == true)
		  {
		        anime.Play("chamberBack");
	            lockanime.Play("lockcoltidle");
    	        locktrig = false;
	        	chambertrig = 0;
				if (guncontrol.brojacmetkova > 0)
	             {
		          GameObject.Find("Gauge").GetComponent<Animator>().Play("gaugeOn");
				  
				  if (main_init.buildPressed == true)
	                {
		              _rotateRev.mnozilac = 0.97f;
                      _rotateRev.animReady = true;
					  Debug.Log("SPEED UP PROSAO");
	                }
				  
	             }
				 Debug.Log(" INVERSE ANIM ");
		  }
		else if (lockSlide == true)
		  {
				lockanime.Play("lockstop");
				Debug.Log("lockstop lockstop lockstop  2");
		        locktrig = false;
	            chambertrig = 0;
		  }
		else if (lockRotate == true)
		  {
             anime.Play("chamberstop");
			 lockanime.Play("lockrotatestop");
			 locktrig = false;
			 rotate = false;
		     chambertrig = 0;
		     Debug.Log("Burence podignuto");
 		  }
		else if (lockSingle == true)
		  {
		    lockanime.Play("locksingleBack");
			Debug.Log("locksingleBack");
			locktrig = false;
			chambertrig = 0;
		  }
		else 
		  {
			
		  }
		
		
		
	}
	
	
	}
	
	/// <summary>
	/// Runs only if metakint is above 0 and the limit has not been reached. Closing within the 0.5
	/// s wait stops it before P counts the run or anything is spawned. The third counted run sets
	/// stopHelp but still spawns its prompt, so at most three prompts appear.
	/// </summary>
	IEnumerator NeedHelp () 
	{ 
	
	if (guncontrol.metakint > 0 && stopHelp == false)
	  {
	    yield return new WaitForSeconds(0.5f);
		  P = P+1;
		  if (P == 3)
		    {
		      stopHelp = true;
		    }
		
		if (!lockSingle)
		  {
		    player = GameObject.Find("EmptObj").transform;
        GameObject go = Object.Instantiate(Resources.Load("HelpMe"),
                                           player.localPosition,
                                           Quaternion.identity)
                                           as GameObject;
		
        go.transform.parent = player;
        // The spawn position passed to Instantiate is replaced by helpPosition once the object is
        // parented under EmptObj.
        go.transform.localPosition = helpPosition;
        go.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		  }
		else
		  {
		    player = GameObject.Find("EmptObj").transform;
        GameObject go = Object.Instantiate(Resources.Load("HelpMeS"),
                                           player.localPosition,
                                           Quaternion.identity)
                                           as GameObject;
		
        go.transform.parent = player;
        go.transform.localPosition = helpPosition;
        go.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
		
			GameObject.Find("touch_to_empty-chamber").GetComponent<Animator>().Play("HelpEmpty");
			// helpAnimRun stays true for 0.4 s; closing the lock also clears it at once.
			guncontrol.helpAnimRun = true;
			yield return new WaitForSeconds(0.4f);
			guncontrol.helpAnimRun = false;
		  }
		
	  }	
	  
	}
}
