/*
 * Recycles a fixed pool of balloons in round-robin order and places each at a random spawn point
 * with a small negative gravity so it drifts upward. SpawnBalloons starts an endless coroutine
 * that releases the first balloon after 0.1 seconds and each later one after 0.5 to 2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BalloonSpawner : MonoBehaviour
{
   
    public GameObject[] ballons;     
    public Transform[] ballooonSpawnPositions;
    private int ballonsUsed;
	private float waitTime;
	private int balloonLength;   

    public void SpawnBalloons()
    {
        waitTime = 0.1f;
		balloonLength = ballons.Length;
        StartCoroutine(BalloonSpawning());
    }

    IEnumerator BalloonSpawning()
    {
        while (true)
        {          

            yield return new WaitForSeconds(waitTime);
			

            if (ballonsUsed == balloonLength)
            {
				ballonsUsed = 0;                
			}
            // Turning the balloon off and on again reruns its OnEnable, so a reused balloon
            // rerolls its hit points even if it was still flying.
            ballons[ballonsUsed].SetActive(false);
			ballons[ballonsUsed].SetActive(true);

			// Indexes 0 to 15 are drawn, so at least 16 spawn positions must be assigned.
			ballons[ballonsUsed].transform.position = ballooonSpawnPositions[Random.Range(0, 16)].position;
			ballons[ballonsUsed].GetComponent<Rigidbody2D>().gravityScale = Random.Range(-0.005f, -0.02f);

			ballonsUsed++;

			waitTime = Random.Range(0.5f,2f);
        }
    }
}
