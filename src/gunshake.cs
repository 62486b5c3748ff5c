/*
 * On each enable, NadjiRain waits 0.05 s, moves the object named BureRain under SplitGO2 and
 * mirrors it. After another 0.05 s it shows or hides SplitGO according to
 * main_init.checkKontrole_b[10]. Start caches this object's Animator, which gunshakewait uses to
 * play iddlegun after 0.2 s.
 */
using UnityEngine;
using System.Collections;

public class gunshake : MonoBehaviour {
  
  	public GameObject BureRain;
	public GameObject SplitGO;
	
	public GameObject SplitGO2;
	
	private Animator animeshake;
	
	EllipsoidParticleEmitter rain;
	
	void OnEnable()
	{		
		StartCoroutine("NadjiRain");		
	}
	
	// Use this for initialization
    void Start ()
	{
		
	animeshake=GetComponent<Animator>();
	
	  if (GameObject.Find("BureRain") != null)
       {
		   
		BureRain = GameObject.Find("BureRain");
		rain = BureRain.GetComponent<EllipsoidParticleEmitter>();
      
       }  
	
	
	}
	
	
	
	void BarrelRainOn()
	{
		  if (main_init.checkKontrole_b[10] == true)
		    {
			}
	}
	
	void BarrelRainOff()
	{
	}

	IEnumerator NadjiRain()
	   {
		yield return new WaitForSeconds(0.05f);
		if (GameObject.Find("BureRain") != null)
           {
		     BureRain = GameObject.Find("BureRain");
			 BureRain.transform.parent = SplitGO2.transform;
		     rain = BureRain.GetComponent<EllipsoidParticleEmitter>(); 
		     // A localScale x of -1 flips the object left to right relative to SplitGO2.
		     BureRain.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);		 
           }	
		 yield return new WaitForSeconds(0.05f);
		 if (main_init.checkKontrole_b[10] == true)
		   {
			 SplitGO.SetActive(true);  
		   }
		 else    
		   {
			SplitGO.SetActive(false);  
		   }
		}

	IEnumerator gunshakewait()
	{
    yield return new WaitForSeconds(0.2f);
	animeshake.Play("iddlegun");               
	}
}
