/*
 * Plays a flash sequence each time guncontrol.fireend is set. Update starts one run of
 * firespritewait and clears the flag; that run lights flash2, this object and flash1 in turn, then
 * starts the smoke animation.
 */
using UnityEngine;
using System.Collections;

public class gunflash : MonoBehaviour {

    public GameObject flash1;
    public GameObject flash2;
	public GameObject animeSmoke;
	  	
	private Animator anime;
    // Use this for initialization
    void Start () 
	{
		 anime=animeSmoke.GetComponent<Animator>();
    	
	GetComponent<Renderer>().enabled = false;
	flash1.GetComponent<Renderer>().enabled = false;
	flash2.GetComponent<Renderer>().enabled = false;
    }
	
	// Update is called once per frame
    void Update()
    {

        if (guncontrol.fireend == true)
        {	
		firesprite();
		guncontrol.fireend = false;
        }
		
    }
	
	
   public void firesprite()
   {
        StartCoroutine(firespritewait());
    }

    /// <summary>
    /// Timeline: flash2 from 0 to 0.02 s, a gap until 0.05 s, this renderer from 0.05 to 0.08 s,
    /// flash1 from 0.08 to 0.12 s, then smokestart.
    /// </summary>
    IEnumerator firespritewait () 
	{ 
	
         flash2.GetComponent<Renderer>().enabled = true;
		 yield return new WaitForSeconds(0.02f);
	     flash2.GetComponent<Renderer>().enabled = false;
         yield return new WaitForSeconds(0.03f);
	     GetComponent<Renderer>().enabled = true;
         yield return new WaitForSeconds(0.03f);
		 GetComponent<Renderer>().enabled = false;
		 flash1.GetComponent<Renderer>().enabled = true;
		 yield return new WaitForSeconds(0.04f);
		 flash1.GetComponent<Renderer>().enabled = false;
		 anime.Play("smokestart");

	}	
  
}
