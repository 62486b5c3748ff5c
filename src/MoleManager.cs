/*
 * Runs endless waves that raise a random number of hidden moles, all moles of a wave sharing one
 * visible time, with a random pause between waves. OnEnable hands each MoleScript the move speed
 * and hides every mole before GenerateMoles starts the loop.
 */
using UnityEngine;
using System.Collections;

public class MoleManager : MonoBehaviour {


    public GameObject[] moles;


    public int minMoles;
    public int maxMoles;

    [Tooltip("Min time to be visible before hiding")]
    public float minMoleWaitTime;
    [Tooltip("Max time to be visible before hiding")]
    public float maxMoleWaitTime;

    public float moveSpeed;

    public float minSpawnTime;
    public float maxSpawnTime;
    float moleSpawnTime;
    float moleWaitTime;

    int numberOfMoles;
    int molesLength;
    int i;
    int moleCtrl;

    void OnEnable()
    {
        molesLength = moles.Length;

        for (int i = 0; i < molesLength; i++)
        {
            moles[i].GetComponent<MoleScript>().moveSpeed = moveSpeed;
            moles[i].SetActive(false);
        }
    }

    public void GenerateMoles()
    {
        StartCoroutine(_GenerateMoles());
    }

    IEnumerator _GenerateMoles()
    {
        while (true)
        {
            moleSpawnTime = Random.Range(minSpawnTime, maxSpawnTime);
            moleWaitTime = Random.Range(minMoleWaitTime, maxMoleWaitTime);
                // The integer Random.Range excludes its maximum, so minMoles 1 and maxMoles 4 give
                // one to three moles.
                numberOfMoles = Random.Range(minMoles, maxMoles);
            i = 0;
            while (i < numberOfMoles)
            {
                // A random pick may hit an active mole; each try yields one frame, so if too few
                // moles are hidden the wave waits until some go down.
                moleCtrl = Random.Range(0, molesLength);

                if (!moles[moleCtrl].activeSelf)
                {
                    i++;

                    moles[moleCtrl].SetActive(true);
                    moles[moleCtrl].GetComponent<MoleScript>().GoUp(moleWaitTime);
               
                }
                yield return null;
            }

            yield return new WaitForSeconds(moleSpawnTime);
        }
    }
}
