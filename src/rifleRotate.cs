/*
 * Toggles a rifle between its resting and rotated views on click and moves the object named RainGO
 * to a matching pose. The static musketRot flag holds the current view, and each click plays
 * RifleRotate or RifleBack with a sound before flipping it. Each pose has four variants, chosen by
 * camera aspect and the napoleon flag, and PosleMenu reapplies the right one on re-enable.
 */
using UnityEngine;
using System.Collections;

public class rifleRotate : MonoBehaviour
{
    /// <summary>
    /// Static, so it outlives this component being disabled; Start resets it to false, and
    /// PosleMenu reads it to restore the matching pose.
    /// </summary>
    public static bool musketRot;
    AudioSource rifleSrc;
    public AudioClip rotate;
    public AudioClip rotateInverse;

    GameObject RainGO;
    public bool napoleon;


    void OnEnable()
	{
		// RainGO is only overwritten when the object is found, so an earlier reference is kept if
		// it is missing now.
		if(GameObject.Find("RainGO") != null)
		{
		 RainGO = GameObject.Find("RainGO");
		}
		StartCoroutine(PosleMenu());
	}

	IEnumerator PosleMenu()
	{
		yield return new WaitForEndOfFrame();
		if(!musketRot)
		{
		 PocetnaPoz();
		}
		else
		{
			if(RainGO != null)
			{
				// Example: a 16:9 screen has an aspect of about 1.78 and takes the first pair of
				// poses, while 4:3 gives 1.33 and takes the second.
				if(Camera.main.aspect >= 1.55)
				{
					if(!napoleon)
			        {
			            RainGO.transform.localPosition = new Vector3(3.18f,-4.24f,-25f);
			            RainGO.transform.localEulerAngles = new Vector3(275f,90f,180f);
			            
			        }
			        else
			        {
			            RainGO.transform.localPosition = new Vector3(2.22f,-3.59f,-25f);
			            RainGO.transform.localEulerAngles = new Vector3(270f, 270f, 0f);
			        }
				}
				else
				{
					if(!napoleon)
			        {
			            RainGO.transform.localPosition = new Vector3(5.88f,-9.64f,-10f);
			            RainGO.transform.localEulerAngles = new Vector3(0f,0f,87f);
			            
			        }
			        else
			        {
			            RainGO.transform.localPosition = new Vector3(5.78f,-12f,-10f);
			            RainGO.transform.localEulerAngles = new Vector3(11.45f,0f,90.4f);
			        }
				}
			}
		}
	}

	/// <summary>
	/// Places RainGO at its resting pose for the current aspect and napoleon setting, and does
	/// nothing when RainGO was never found.
	/// </summary>
	void PocetnaPoz()
    {
        if(RainGO != null)
        {
            if(Camera.main.aspect >= 1.55)
			{
				if(!napoleon)
		        {
		            RainGO.transform.localPosition = new Vector3(3.2f,-0.89f,-16.9f);
		            RainGO.transform.localEulerAngles = new Vector3(0f,38.2f,0f);
		        }
		        else
		        {
		            RainGO.transform.localPosition = new Vector3(-1.78f,-0.02f,-15.46f);
		            RainGO.transform.localEulerAngles = new Vector3(0.3f, 330f, 0f);
		        }
			}
			else
			{
				if(!napoleon)
		        {
		            RainGO.transform.localPosition = new Vector3(4.77f,-0.53f,-6.3f);
		            RainGO.transform.localEulerAngles = new Vector3(0f,18.7f,0f);
		        }
		        else
		        {
		            RainGO.transform.localPosition = new Vector3(4.25f,-0.04f,-6.38f);
		            RainGO.transform.localEulerAngles = new Vector3(0f, 15f, 0f);
		        }
			}
        }
      
    }
	void Start()
    {
        musketRot= false;
        rifleSrc = GetComponent<AudioSource>();
        if(GameObject.Find("RainGO") != null)
        {
         RainGO = GameObject.Find("RainGO");
        }
        PocetnaPoz();
    }
    void OnMouseDown()
    {
      // Clicks are ignored while DragBarut or DragBall report a running animation.
      if(!DragBarut.animRun && !DragBall.animRun){
        if(!musketRot)
        {
           GetComponent<Animator>().Play("RifleRotate");
           rifleSrc.PlayOneShot(rotate);
           musketRot = true;
           if(RainGO != null)
		    {
		      if(Camera.main.aspect >= 1.55)
				{
					if(!napoleon)
			        {
			            RainGO.transform.localPosition = new Vector3(3.18f,-4.24f,-25f);
			            RainGO.transform.localEulerAngles = new Vector3(275f,90f,180f);
			            
			        }
			        else
			        {
			            RainGO.transform.localPosition = new Vector3(2.22f,-3.59f,-25f);
			            RainGO.transform.localEulerAngles = new Vector3(270f, 270f, 0f);
			        }
				}
				else
				{
					if(!napoleon)
			        {
			            RainGO.transform.localPosition = new Vector3(5.88f,-9.64f,-10f);
			            RainGO.transform.localEulerAngles = new Vector3(0f,0f,87f);
			            
			        }
			        else
			        {
			            RainGO.transform.localPosition = new Vector3(5.78f,-12f,-10f);
			            RainGO.transform.localEulerAngles = new Vector3(11.45f,0f,90.4f);
			        }
				}
		    }
        }
        else
        {
		  // While sipkaFlint is animating, the RifleBack animation is skipped, but the sound, the
		  // flag flip and the delayed pose reset still happen.
		  if(!sipkaFlint.animRun)
		  {
		    GetComponent<Animator>().Play("RifleBack");
		  }
         rifleSrc.PlayOneShot(rotateInverse);
         musketRot = false;
         StartCoroutine(VratiRotaciju());
        }
      }
    }

	/// <summary>
	/// Restores the resting pose after 0.3 s when the aspect is at least 1.55, and after 0.22 s
	/// otherwise.
	/// </summary>
	IEnumerator VratiRotaciju()
	{
		if(Camera.main.aspect >= 1.55)
		{
			yield return new WaitForSeconds(0.3f);
		}else{
			yield return new WaitForSeconds(0.22f);
		}
		PocetnaPoz();
	}

	/// <summary>
	/// Toggles exactly as a click does, under the same animation gate.
	/// </summary>
	void ReloadBack()
	{
		OnMouseDown();
	}

	void ReloadFwd()
	{

	}

}
