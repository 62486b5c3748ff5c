/*
 * Makes the aim sway. When enabled it picks the aim marker, or the gun itself when the aim is
 * hidden, and a sway range that is narrower for a gun tagged "Sniper". Each MoveAim call then
 * starts a coroutine that eases that transform toward a random nearby point for up to two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BreathBarScript : MonoBehaviour
{
    private Transform aimTransform;
    private Vector2 nextPos;
    private bool shouldMove;
    private float timeToMove;

    private float minMove;
    private float maxMove;

    private void OnEnable()
    {        
      
        if (LevelManagerScript.Instance.aim.activeSelf)
	    	aimTransform = LevelManagerScript.Instance.aimPos;
	    else        
            aimTransform = LevelManagerScript.Instance.gun.transform;

		// Sniper sway is ±0.25 units on each axis, against ±0.75 for other guns.
		if (LevelManagerScript.Instance.gun.tag == "Sniper")
        {
            minMove = -0.25f;
			maxMove = 0.25f;
        }
        else
        {
            minMove = -0.75f;
			maxMove = 0.75f;
		}

		
    }

    /// <summary>
    /// Does nothing while the gun reloads. Resetting the shared timer before starting gives the new
    /// coroutine a full two seconds.
    /// </summary>
    void MoveAim()
	{
		if (!LevelManagerScript.Instance.gunScript.reloading)
		{
			timeToMove = 0;
			StartCoroutine(_MoveAim());
		}
	}
	
    IEnumerator _MoveAim()
    {		

		nextPos = new Vector2(aimTransform.position.x + Random.Range(minMove, maxMove), aimTransform.position.y + Random.Range(minMove, maxMove)); //Generate position 	    

		while (timeToMove < 2f)
        {
            timeToMove += Time.deltaTime;
            // Each frame the aim moves 0.2 × deltaTime of the remaining distance. At 60 fps that
            // is about 0.33% per frame, so over two seconds it covers only about a third of the
            // way to nextPos.
            aimTransform.position = Vector2.Lerp(aimTransform.position, nextPos, 0.2f * Time.deltaTime); //Lerp there 

            if (aimTransform.position.x == nextPos.x) //If there, set timeToMove to max
            {
                timeToMove = 2f;                
            }
            

			yield return null;
		}

	}

	void StopCoroutine()
	{
		// Stops every coroutine on this component, including any running _MoveAim.
		StopAllCoroutines();
	}
	
	

}
