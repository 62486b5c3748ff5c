/*
 * Launches pooled ducks in an endless loop. Each cycle reactivates the next duck in round-robin
 * order, puts it at a random spawn point, throws it with an impulse and then waits spawnTime
 * seconds. OnEnable must run before GenerateDucks because it caches both array lengths.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DuckManager : MonoBehaviour
{
    public Transform[] duckPos;    
    private int duckPosLength;
    private int duckPosCtrl;

    public GameObject[] ducks;
    private int ducksLength;
    private int duckCtl;

	[Range(1,10)]
	public float spawnTime;


	private void OnEnable()
	{
        duckPosLength = duckPos.Length;
        ducksLength = ducks.Length;
	}

	public void GenerateDucks()
    {
        StartCoroutine(_GenerateDucks());
    }

    IEnumerator _GenerateDucks()
    {
        while (true)
        {
             duckPosCtrl = Random.Range(0, duckPosLength);

            ducks[duckCtl].SetActive(false);
			ducks[duckCtl].SetActive(true);

			ducks[duckCtl].transform.position = duckPos[duckPosCtrl].position;

            // The throw points from the spawn point toward its first child, scaled by 0.3 to 0.6.
            // For example, a child offset of (4, 2) with a roll of 0.5 gives an impulse of (2, 1).
            ducks[duckCtl].GetComponent<Rigidbody2D>().AddForce((duckPos[duckPosCtrl].GetChild(0).position - duckPos[duckPosCtrl].position)*Random.Range(0.3f, 0.6f), ForceMode2D.Impulse);

            
			duckCtl++;
			if (duckCtl == ducksLength)
			{
				duckCtl = 0;
			}                  

			
			// The wait comes after the spawn, so the first duck appears at once.
			yield return new WaitForSeconds(spawnTime);
        }
    }
}
