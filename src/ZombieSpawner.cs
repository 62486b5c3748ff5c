/*
 * Spawns pooled enemies one at a time forever, taking them round-robin from zombies and giving
 * each a random off, start and end point from the three arrays. SpawnZombies caches the array
 * lengths and starts the loop.
 */
using UnityEngine;
using System.Collections;

public class ZombieSpawner : MonoBehaviour {


    public GameObject[] zombies;
    public Transform[] zombieOffPos;
    public Transform[] zombieStartPos;
    public Transform[] zombieEndPos;

    [Range(1, 5)]
    public float zombieSpeed;

    [Range(1, 5)]
    public float maxScale;

    int zombiesUsed;
    float waitTime;

    int zombiesLength;
    int offLength;
    int startLength;
    int endLength;

    public void SpawnZombies()
    {
        waitTime = 0.1f;
        zombiesLength = zombies.Length;
        offLength = zombieOffPos.Length;
        startLength = zombieStartPos.Length;
        endLength = zombieEndPos.Length;
        StartCoroutine(ZombieSpawning());
    }

    IEnumerator ZombieSpawning()
    {
        while (true)
        {
            yield return new WaitForSeconds(waitTime);

            // The index wraps to 0, so an enemy may be reinitialized while it is still moving.
            if (zombiesUsed == zombiesLength)
            {
                zombiesUsed = 0;
            }

            zombies[zombiesUsed].SetActive(true);
            zombies[zombiesUsed].GetComponent<ZombieScript>().InitializeZombie(zombieOffPos[Random.Range(0, offLength)].position, zombieStartPos[Random.Range(0, startLength)].position, zombieEndPos[Random.Range(0, endLength)].position, zombieSpeed, maxScale);
            zombiesUsed++;
           
            // The first spawn comes after 0.1 seconds, each later one after 0.1 to 2.5.
            waitTime = Random.Range(0.1f, 2.5f);
        }
    }
}
