/*
 * Clicking this object works only while metakplustrig is false, the lock is open and metakint is
 * below 1. It then sets metakint to bulletnumber at once and holds guncontrol.moontrig true for
 * 0.99 s while moonobj plays moonload; metakload refuses clicks during that time.
 */
using UnityEngine;
using System.Collections;

public class moon : MonoBehaviour {
    
	 public GameObject moonobj;
	
	private Animator anime;
	  
    // Use this for initialization
    void Start () 
	{
	anime=moonobj.GetComponent<Animator>();
	moonobj.GetComponent<Renderer>().enabled = false;
	GetComponent<Renderer>().enabled = true;
	}
	
    void OnMouseDown()
    {
	     
	if (guncontrol.metakplustrig == false && lockSC.locktrig == true && guncontrol.metakplustrig == false && guncontrol.metakint < 1)
	  
	   {
	    
		GetComponent<Renderer>().enabled = false;	
		moonobj.GetComponent<Renderer>().enabled = true;
		
		guncontrol.moontrig = true;
		
		StartCoroutine("moonwait");
	    StartCoroutine(Shake());
	   
	  guncontrol.metakint = guncontrol.bulletnumber;
	  Debug.Log(guncontrol.metakint);
	   }
	}
	
	/// <summary>
	/// After 1.0 s, sets shakeRotate to 0.09 and -1 for 0.13 s, then to 0.2 and 0. This starts just
	/// after moonwait ends at 0.99 s.
	/// </summary>
	IEnumerator Shake()
	{
	yield return new WaitForSeconds(1.0f);	
		shakeRotate.rotateFloat = 0.09f;
        shakeRotate.rotate = -1.0f;
	    yield return new WaitForSeconds(0.13f);
		shakeRotate.rotateFloat = 0.2f;
        shakeRotate.rotate = 0.0f;
	}
	
	IEnumerator moonwait () 
	{ 
	
	    anime.Play("moonload"); 
	  
        yield return new WaitForSeconds(0.99f);
		
		moonobj.GetComponent<Renderer>().enabled = false;
		anime.Play("mooniddle");

		vibrate2();
		
		guncontrol.moontrig = false;
	    GetComponent<Renderer>().enabled = true;
   
	}
	
	public void vibrate2()
	{
	   Debug.Log("vib2");
	}
}
