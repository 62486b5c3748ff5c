/*
 * Holds only a static Shooted flag that other scripts share.
 */
using UnityEngine;

public class shotguntrigger : MonoBehaviour {
    public static bool Shooted;
}
