/*
 * Hands out clouds from a pool. GenerateCloud activates the next cloud, gives it the shared left
 * and right anchors and restarts its movement. ClearSkies hides every cloud, parks it at the left
 * anchor and resets both counters.
 */
using UnityEngine;

public class CloudManagerScript : MonoBehaviour
{
    int cloudCtrl;

    public Color bridgeColor;
    public Color roadColor;
    public Color desertColor;


    public Sprite[] cloudSprites;

    public GameObject[] clouds;
    public GameObject leftPosition;
    public GameObject rightPosition;

    [HideInInspector] public int activeClouds;

    public void GenerateCloud()
    {
        // Allows at most three clouds out at once, and only ClearSkies resets activeClouds in this
        // class.
        if (activeClouds <= 2)
        {
            activeClouds++;
            // The pool index wraps at 4, so only the first four entries of clouds are used here.
            if (cloudCtrl >= 4)
                cloudCtrl = 0;

            clouds[cloudCtrl].SetActive(true);

            // Stopping the cloud's coroutines first keeps an earlier movement from running
            // alongside the new Move call.
            clouds[cloudCtrl].GetComponent<CloudsScript>().StopAllCoroutines();
            clouds[cloudCtrl].GetComponent<CloudsScript>().leftPosition = leftPosition.transform;
            clouds[cloudCtrl].GetComponent<CloudsScript>().rightPosition = rightPosition.transform;

            clouds[cloudCtrl].GetComponent<CloudsScript>().Move();

            cloudCtrl++;
        }
    }

    public void ClearSkies()
    {
        for (int i = 0; i < clouds.Length; i++)
        {
            clouds[i].SetActive(false);
            clouds[i].transform.position = leftPosition.transform.position;
        }

        activeClouds = 0;
        cloudCtrl = 0;
    }
}
