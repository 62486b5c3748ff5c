/*
 * Each click on the object plays springOn and its audio source.
 */
using UnityEngine;

public class federScript : MonoBehaviour
{
void OnMouseDown()
    {
  
  GetComponent<Animation>().Play ("springOn");
   GetComponent<AudioSource>().Play();
 
 
    }
}
