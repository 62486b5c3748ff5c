/*
 * Runs a timed sequence of animations, sounds and RainGO poses when clicked or when ReloadBack is
 * called. PrazniAnim first checks lockSC.locktrig and the animRun flags of this script, DragObject
 * and DragObjRev. It then starts gunwait, which times the rest of the sequence and clears animRun
 * at the end. Without SingleShot, shellwait and bulletwait also count chambers into the static
 * brojac and brojac2 and play one sound per count, and gunwait zeroes both counters afterwards.
 * With SingleShot, backtriger.halfcock must be set, and only the chamber chosen by
 * guncontrol.metakid is checked.
 */
using UnityEngine;
using System.Collections;

public class gunempty : MonoBehaviour {			
	
	public AudioClip EjectingRodClip;
	public AudioClip EjectingRodClipBack;
	public AudioClip Puni;
	public AudioSource Prazni;
	public AudioSource NijeSpusten;
	
	public GameObject gunobj;
	public GameObject emptyobj;
	
	private Animator anime;
	private Animator anime2;
	
	/// <summary>
	/// Stays true from the start of PrazniAnim to the end of gunwait; while it is set, clicks reach
	/// the refusal branch of PrazniAnim instead of starting a second sequence.
	/// </summary>
	private bool animRun;
	
	public static bool prstDole;
	
	private GameObject RainGO;
	
	public bool Python;
	public bool SingleShot;
	
	/// <summary>
	/// These counters are static, so they must be zeroed after each run, or counts from earlier
	/// runs would add up.
	/// </summary>
	public static int brojac;
	public static int brojac2;
	
	// Use this for initialization
	void OnEnable () 
	{

		// RainGO stays null if no object has that name, and every pose change below is then
		// skipped.
		if (GameObject.Find("RainGO") != null)
		{
			RainGO = GameObject.Find("RainGO");
		}

	}
	
	// Use this for initialization
	void Start () 
	{

	if (GameObject.Find("RainGO") != null)
		{
			RainGO = GameObject.Find("RainGO");
		}
	
	prstDole = false;
	animRun = false;
	
	anime=gunobj.GetComponent<Animator>();
	anime2=emptyobj.GetComponent<Animator>();
	
	
	
	}
	
	/// <summary>
	/// ReloadBack and ReloadFwd run the press and release logic without a mouse event.
	/// </summary>
	void ReloadBack()
	{
	  OnMouseDown();
	}

	void ReloadFwd()
	{
	  OnMouseUp();
	}

	
	void OnMouseUp()
	{
	  prstDole = false;
	}
	
	
	

	void OnMouseDown()
    {
	
	prstDole = true;
	
// With SingleShot set and halfcock unset, a refusal sound plays and PozHelp is sent to the object
// named skripta instead.
if (!SingleShot)
  {
	PrazniAnim();  
  }  
else
  {
	 if (backtriger.halfcock == true)
	   {
		  PrazniAnim();
	   }
	 else
	   {
	    NijeSpusten.Play();
        GameObject.Find("skripta").SendMessage("PozHelp");
	   }
	}
}

  
  void PrazniAnim()
  {
	
	// If any condition fails, including a sequence already running here or in either drag script,
	// only NijeSpusten plays.
	if (lockSC.locktrig == true && animRun == false && DragObject.animRun == false && DragObjRev.animRun == false)
	  {
	guncontrol.emptytrig = true;
	animRun = true;
	
	if (RainGO != null)
      {
		
		if (Python)
		  {
		    
		    // The aspect ratio picks a wide or a narrow pose: 16:9 is about 1.78 and takes the
		    // first branch, while 4:3 is about 1.33 and takes the second. gunwait later sets the
		    // matching end pose.
		    if (Camera.main.aspect >= 1.55f)
			  {
		        RainGO.transform.localEulerAngles = new Vector3(-5.0f, 16.0f, 0.0f);
		        RainGO.transform.localPosition = new Vector3(2.07f, 2.82f, -15.32f);
			  }
		    else
			  {
	            RainGO.transform.localEulerAngles = new Vector3(8.0f, 352.0f, 0.0f);
	            RainGO.transform.localPosition = new Vector3(-1.28f, -0.5f, -10.0f);
			  }
		  }
		 else if (SingleShot)
		  {
		   
		    if  (Camera.main.aspect >= 1.55f)
			  {
	            RainGO.transform.localEulerAngles = new Vector3(5.0f, 335.0f, 0.0f);
	            RainGO.transform.localPosition = new Vector3(-1.19f, 0.13f, -13.91f);
			  }
			else
			  {
				RainGO.transform.localEulerAngles = new Vector3(5.5f, 342.06f, 0.0f);
		        RainGO.transform.localPosition = new Vector3(-3.55f, -1.0f, -15.3f);  
			  }
		  }
	    else
		  {
		   
	        // This wide case changes only the rotation and leaves the position as it was.
	        if  (Camera.main.aspect >= 1.55f)
			  {
                RainGO.transform.localEulerAngles = new Vector3(10.0f, 335f, 0.0f);
			  }
			else
			  {
				RainGO.transform.localEulerAngles = new Vector3(8.0f, 342.06f, 0.0f);
		        RainGO.transform.localPosition = new Vector3(-3.55f, -1.0f, -15.3f);  
			  }
		  }
	  } 
		
		anime.Play("gunanime");
		PlayerPrefs.Save();
		GetComponent<AudioSource>().PlayOneShot(EjectingRodClip);
		Debug.Log("EjectingRodClip je  1");
		StartCoroutine("gunwait");
		
		// The counting coroutines run alongside gunwait; their first sounds come 0.52 s and 0.40 s
		// after this point.
		if (!SingleShot)
		  {
		    anime2.Play("emptyanim");
		    StartCoroutine("shellwait");
			StartCoroutine("bulletwait");
		  }
		else
		  {
		    GameObject.Find("IglaBurence").GetComponent<Animation>().Play("extractShell");
		    	
			// metakid picks the chamber: 30 checks bullet2State, 90 bullet3State, 150
			// bullet4State, 210 bullet5State, 270 bullet6State and 330 bullet1State. Any other
			// value, or a zero state, skips the animation.
			if (guncontrol.bullet2State != 0 && guncontrol.metakid == 30)
		   		{
		    	   anime2.Play("emptyanim");
			       Debug.Log("BulletInBarrel 2");
				}
			else if (guncontrol.bullet3State != 0 && guncontrol.metakid == 90) 
		    	{
		    	   anime2.Play("emptyanim");
			       Debug.Log("BulletInBarrel  3");
		    	}
			else if (guncontrol.bullet4State != 0 && guncontrol.metakid == 150) 
		    	{
		    	   anime2.Play("emptyanim");
			       Debug.Log("BulletInBarrel  4");
		    	}
			else if (guncontrol.bullet5State != 0 && guncontrol.metakid == 210) 
		    	{
		    	   anime2.Play("emptyanim");
			       Debug.Log("BulletInBarrel  5");
		    	}
			else if (guncontrol.bullet6State != 0 && guncontrol.metakid == 270) 
		    	{
		    	   anime2.Play("emptyanim");
			       Debug.Log("BulletInBarrel  6");
		    	}
			else if (guncontrol.bullet1State != 0 && guncontrol.metakid == 330) 
		    	{
		    	   anime2.Play("emptyanim");
			       Debug.Log("BulletInBarrel  1");
		    	}
			else {
				 Debug.Log("!!!  EMPTY BARREL  !!!");
			    }
		  
		  }
      }
    else
      {
		NijeSpusten.Play();
		Debug.Log("Nije spusteno burence");
	  }
   	
  }
  
  
  
 /// <summary>
 /// Lasts 0.22+0.1+0.5+0.5+0.15+0.05 = 1.52 s without SingleShot and 0.22+0.1+0.2+0.2 = 0.72 s with
 /// it.
 /// </summary>
 IEnumerator gunwait () 
	{
	   yield return new WaitForSeconds(0.22f);
	   guncontrol.emptytrig = false;
	   yield return new WaitForSeconds(0.1f);
	   // Without SingleShot the clip plays again, 0.32 s after the first time.
	   if (!SingleShot)
		 {
	       GetComponent<AudioSource>().PlayOneShot(EjectingRodClip);
		   Debug.Log("EjectingRodClip je  2");
		 }
	   
	   if (!SingleShot)
	     {
	       yield return new WaitForSeconds(0.5f);
		 }
	   else
	     {
		   yield return new WaitForSeconds(0.2f);
		 }

            if (RainGO != null)
			  {
				
				if (Python)
				  {
				   
				   if (Camera.main.aspect >= 1.55f)
			         {
                        RainGO.transform.localEulerAngles = new Vector3(0.0f, 16.0f, 0.0f);
		                RainGO.transform.localPosition = new Vector3(2.07f, 1.77f, -15.32f);
			         }
					else
					 {
	                    RainGO.transform.localEulerAngles = new Vector3(0.0f, 352.0f, 0.0f);
						RainGO.transform.localPosition = new Vector3(-1.28f, 0.89f, -10.0f);
					 }
				  }
				else if (SingleShot)
				  {
				    
				    if (Camera.main.aspect >= 1.55f)
			         {
	                    RainGO.transform.localEulerAngles = new Vector3(0.0f, 335.0f, 0.0f);
	                    RainGO.transform.localPosition = new Vector3(-1.19f, 0.13f, -13.91f);
                     }
					else
					 {
				        RainGO.transform.localEulerAngles = new Vector3(0.0f, 342.0f, 0.0f);
		                RainGO.transform.localPosition = new Vector3(-3.28f, 0.12f, -15.21f); 
					 }
				  }
			      else
			     {
				    
				    if (Camera.main.aspect >= 1.55f)
			         {
			           RainGO.transform.localEulerAngles = new Vector3(0.0f, 335.0f, 0.0f);
			         }
					else
					 {
				       RainGO.transform.localEulerAngles = new Vector3(0.0f, 342.06f, 0.0f); 
		               RainGO.transform.localPosition = new Vector3(-3.55f, 0.03f, -15.3f);  
					 }
				 }
			  }  
	  
		if (!SingleShot)
	     {
	       yield return new WaitForSeconds(0.5f);
		 }
	   else
	     {
		   yield return new WaitForSeconds(0.2f);
		 }
		
		anime.Play("gunanime stop");
		
		if (!SingleShot)
		  {
		    anime2.Play("emptyanim");
		  guncontrol.metakint = 0;
		  Debug.Log("metakint 0");
		  }
		else
		  {
		    	
			// Uses the same chamber mapping as PrazniAnim; an unmatched chamber plays nothing.
			if (guncontrol.bullet2State != 0 && guncontrol.metakid == 30)
		   		{
		    	   anime2.Play("emptyanim");
			       Debug.Log("BulletInBarrel 2");
				}
			else if (guncontrol.bullet3State != 0 && guncontrol.metakid == 90) 
		    	{
		    	   anime2.Play("emptyanim");
			       Debug.Log("BulletInBarrel  3");
		    	}
			else if (guncontrol.bullet4State != 0 && guncontrol.metakid == 150) 
		    	{
		    	   anime2.Play("emptyanim");
			       Debug.Log("BulletInBarrel  4");
		    	}
			else if (guncontrol.bullet5State != 0 && guncontrol.metakid == 210) 
		    	{
		    	   anime2.Play("emptyanim");
			       Debug.Log("BulletInBarrel  5");
		    	}
			else if (guncontrol.bullet6State != 0 && guncontrol.metakid == 270) 
		    	{
		    	   anime2.Play("emptyanim");
			       Debug.Log("BulletInBarrel  6");
		    	}
			else if (guncontrol.bullet1State != 0 && guncontrol.metakid == 330) 
		    	{
		    	   anime2.Play("emptyanim");
			       Debug.Log("BulletInBarrel  1");
		    	}
			
		  }
		  
		  // This point is reached 1.32 s in. Each counting loop rereads its counter, so it must
		  // finish first: with six chambers counted, shellwait's last sound is at 0.37+6×0.15 =
		  // 1.27 s and bulletwait's at 0.25+6×0.15 = 1.15 s.
		  brojac = 0;
		  brojac2 = 0;
		  
		  Debug.Log("metakint je " + guncontrol.metakint);
		
		if (!SingleShot)
	      {
		    yield return new WaitForSeconds(0.15f);
		  }

		  anime2.Play("emptystop");

		if (!SingleShot)
	      {
               yield return new WaitForSeconds(0.05f);
		  }
    
		
			    
		  animRun = false;

	}
	
	
/// <summary>
/// Counts state-2 chambers at the start, then after 0.37 s plays Prazni once per count, 0.15 s
/// apart. Play restarts that one AudioSource each time, whereas the PlayOneShot sounds in
/// bulletwait can overlap.
/// </summary>
IEnumerator shellwait () 
	{  
		
	
	   if(guncontrol.bullet1State == 2)
       { brojac = brojac+1;}
	   if(guncontrol.bullet2State == 2)
       { brojac = brojac+1;}
	   if(guncontrol.bullet3State == 2)
       { brojac = brojac+1;}
	   if(guncontrol.bullet4State == 2)
       { brojac = brojac+1;}
	   if(guncontrol.bullet5State == 2)
       { brojac = brojac+1;}
	   if(guncontrol.bullet6State == 2)
       { brojac = brojac+1;}
		 
	   yield return new WaitForSeconds(0.37f);
	   
	   for(int i = 0; i < brojac; i++) 
	     {
            yield return new WaitForSeconds(0.15f);
            Prazni.Play();
         }
		 
	}
	
/// <summary>
/// Follows the same pattern for state-1 chambers, with a 0.25 s lead and the Puni clip.
/// </summary>
IEnumerator bulletwait () 
	{   
	   
	   if(guncontrol.bullet1State == 1)
       { brojac2 = brojac2+1;}
	   if(guncontrol.bullet2State == 1)
       { brojac2 = brojac2+1;}
	   if(guncontrol.bullet3State == 1)
       { brojac2 = brojac2+1;}
	   if(guncontrol.bullet4State == 1)
       { brojac2 = brojac2+1;}
	   if(guncontrol.bullet5State == 1)
       { brojac2 = brojac2+1;}
	   if(guncontrol.bullet6State == 1)
       { brojac2 = brojac2+1;}
	   
	   yield return new WaitForSeconds(0.25f);
	   
	   for(int i = 0; i < brojac2; i++) 
	     {
            yield return new WaitForSeconds(0.15f);
            GetComponent<AudioSource>().PlayOneShot(Puni);
         }
		 
	}  
	
}
