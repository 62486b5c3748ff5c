/*
 * Holds a single public reloading flag that LevelManagerScript references.
 */
using UnityEngine;

public class GunScript : MonoBehaviour
{
    public bool reloading;
}
