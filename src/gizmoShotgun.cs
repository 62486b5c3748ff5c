using UnityEngine;
using System.Collections;

// the shotgun's handle on rel_button: swipe back opens (desno false), swipe forward closes and chambers
public class gizmoShotgun : MonoBehaviour {
    Vector2 firstPressPos;
    Vector2 currentSwipe;
    public static bool desno = true;
    public static bool OnceReloaded = false;
    public AudioClip Gun_Reload_Back;
    public AudioClip Gun_Reload_Fwd;
    public AudioClip off;

    void Start () {
        desno = true;
        OnceReloaded = false;
        DragObject.ShakePozvan = false;
    }

    void OnMouseDown()
    {
        firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
    }

    void OnMouseUp()
    {
        currentSwipe = new Vector2(Input.mousePosition.x - firstPressPos.x, Input.mousePosition.y - firstPressPos.y);
        currentSwipe.Normalize();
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

    // the first shell in shakes the gun
    void InstShake()
    {
        StartCoroutine(Shake());
    }

    IEnumerator Shake()
    {
        shakeRotate.rotateFloat = 0.09f;
        shakeRotate.rotate = -1.6f;
        yield return new WaitForSeconds(0.13f);
        shakeRotate.rotateFloat = 0.2f;
        shakeRotate.rotate = 0.0f;
    }
}
