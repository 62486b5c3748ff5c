/*
 * Clicking this object works only while the lock is open, moontrig is false and metakint differs
 * from bulletnumber. It then hides this object, shows metakobj playing metakload and holds
 * guncontrol.metakplustrig true; metakwait restores everything after 1 s.
 */
using UnityEngine;
using System.Collections;

public class metakload : MonoBehaviour {
    
	 public static int metaktrig;
	
	 public GameObject metakobj;
	
	private Animator anime;
	  
    // Use this for initialization
	  
    void Start () 
	{
	anime=metakobj.GetComponent<Animator>();
	metakobj.GetComponent<Renderer>().enabled = false;
	GetComponent<Renderer>().enabled = true;
	}
	
    void OnMouseDown()
    {
	     
	if (guncontrol.moontrig == false && guncontrol.metakint != guncontrol.bulletnumber)
	  
	   {
         if (lockSC.locktrig == true && guncontrol.moontrig == false)
	       {
		    guncontrol.metakplustrig = true;
		
		    GetComponent<Renderer>().enabled = false;
		
		    // Stopping before starting means a repeated click restarts the 1 s timer instead of
		    // running two timers at once.
		    StopCoroutine("metakwait");
	        anime.Play("metakload");
	        metakobj.GetComponent<Renderer>().enabled = true;
		    StartCoroutine("metakwait");
	       }
	    else
	      {
			 
		  }
		
		
	   }
	}
	
	
	IEnumerator metakwait () 
	{ 
	 	
            yield return new WaitForSeconds(1.0f);

			metakobj.GetComponent<Renderer>().enabled = false;
			anime.Play("iddle");
	        GetComponent<Renderer>().enabled = true;
	   
	        guncontrol.metakplustrig = false;
	        
	}
}
