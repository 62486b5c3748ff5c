/*
 * Shotgun handle on rel_button. A horizontal swipe released on it opens or closes the action.
 * Opening clears OnceReloaded, and closing sets it when bulletsNo has rounds. InstShake adds the
 * ShakeShotgun prompt prefab under MasterParent.
 */
using UnityEngine;

// the shotgun's handle on rel_button: swipe back opens (desno false), swipe forward closes and chambers
public class gizmoShotgun : MonoBehaviour {
    Vector2 firstPressPos;
    Vector2 currentSwipe;
    /// <summary>
    /// Static, so every gizmoShotgun shares one desno, and whichever Start runs resets it to
    /// closed.
    /// </summary>
    public static bool desno = true;
    public static bool OnceReloaded = false;
    public AudioClip Gun_Reload_Back;
    public AudioClip Gun_Reload_Fwd;
    public AudioClip off;

    void Start () {
        desno = true;
        OnceReloaded = false;
    }

    void OnMouseDown()
    {
        firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
    }

    void OnMouseUp()
    {
        currentSwipe = new Vector2(Input.mousePosition.x - firstPressPos.x, Input.mousePosition.y - firstPressPos.y);
        currentSwipe.Normalize();
        // After normalizing, the y limits of plus or minus 0.8 keep only swipes within about 53
        // degrees of horizontal. Example: a drag of (-60, 30) becomes (-0.89, 0.45), which opens;
        // (-30, 60) becomes (-0.45, 0.89), which does nothing.
        if (currentSwipe.x < 0 && currentSwipe.y > -0.8f && currentSwipe.y < 0.8f)
        {
            if (desno)
            {
                desno = false;
                OnceReloaded = false;
                GetComponent<Animation>().Play("rel_part_back");
                GetComponent<AudioSource>().PlayOneShot(Gun_Reload_Back);
            }
            else GetComponent<AudioSource>().PlayOneShot(off);
        }
        if (currentSwipe.x > 0 && currentSwipe.y > -0.8f && currentSwipe.y < 0.8f)
        {
            if (!desno)
            {
                desno = true;
                GetComponent<Animation>().Play("rel_part_fwd");
                GetComponent<AudioSource>().PlayOneShot(Gun_Reload_Fwd);
                if (bulletsNo.Bullets > 0)
                {
                    OnceReloaded = true;
                }
            }
            else GetComponent<AudioSource>().PlayOneShot(off);
        }
    }

    // the first shell in shows the shake prompt, as sp_bullet does for the Spas
    void InstShake()
    {
        // Instantiated objects get a "(Clone)" suffix, so this finds a prompt already present and
        // skips making another.
        if (GameObject.Find("ShakeShotgun(Clone)") == null)
        {
            Transform masterParent = GameObject.Find("MasterParent").transform;
            GameObject GO = (GameObject)Instantiate(Resources.Load("Prefab/ShakeShotgun"), masterParent.position, Quaternion.identity);
            // Parented to MasterParent, so the prompt moves with the gun.
            GO.transform.parent = masterParent;
        }
    }
}
