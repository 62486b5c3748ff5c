/*
 * Reload handle for the gun counted by bulletsNo. A horizontal swipe released on the handle moves
 * it back or forward. Back clears OnceReloaded, and forward sets it when rounds are in.
 */
using UnityEngine;

// reload handle: swipe back, swipe forward chambers a round when bullets are in
public class gizmo : MonoBehaviour {
    Vector2 firstPressPos;
    Vector2 currentSwipe;
    /// <summary>
    /// True while the handle is forward. A swipe toward the side it is already on plays the off
    /// sound.
    /// </summary>
    bool ruckaDesno = true;
    public static bool OnceReloaded = false;
    public AudioClip Gun_Reload_Back;
    public AudioClip Gun_Reload_Fwd;
    public AudioClip off;

    void Start () {
        ruckaDesno = true;
        OnceReloaded = false;
    }

    void OnMouseDown()
    {
        firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
    }

    void OnMouseUp()
    {
        currentSwipe = new Vector2(Input.mousePosition.x - firstPressPos.x, Input.mousePosition.y - firstPressPos.y);
        // Normalizing leaves only direction, so y between -0.8 and 0.8 accepts swipes within about
        // 53 degrees of horizontal. Example: a drag of (-60, 30) becomes (-0.89, 0.45) and counts
        // as back; (-30, 60) becomes (-0.45, 0.89) and matches neither branch, as does a drag of
        // zero length.
        currentSwipe.Normalize();
        if (currentSwipe.x < 0 && currentSwipe.y > -0.8f && currentSwipe.y < 0.8f)
        {
            if (ruckaDesno)
            {
                ruckaDesno = false;
                OnceReloaded = false;
                GetComponent<Animation>().Play("rel_part_back");
                GetComponent<AudioSource>().PlayOneShot(Gun_Reload_Back);
            }
            else GetComponent<AudioSource>().PlayOneShot(off);
        }
        if (currentSwipe.x > 0 && currentSwipe.y > -0.8f && currentSwipe.y < 0.8f)
        {
            if (!ruckaDesno)
            {
                ruckaDesno = true;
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
}
