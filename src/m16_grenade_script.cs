/*
 * Lets the player drag a grenade into the launcher barrel. Dragging moves the object under the
 * pointer, and trigger contact with a collider tagged "cev" sets entered. Releasing over the
 * barrel loads the grenade if the reload part is open. Loading plays an insert animation, sets
 * granade_loaded after a delay, disables the grenade's collider and shows the loaded-shell sprite.
 * Any refusal plays the Locked sound and the GranSpawn animation on the clone named
 * "m16_016_grenade(Clone)", which is looked up by name at each call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class m16_grenade_script : MonoBehaviour
{
    public static bool prstDole = false;
    public static bool animRun;
    public static bool granade_loaded;
    public AudioClip Grenade_In;
    public AudioClip Locked;

    public float distance = 20;
    bool MousePress;
    Vector2 nekiVector2;
    bool entered;

    void Start()
    {
        animRun = false;
        granade_loaded = false;
        prstDole = false;
        entered = false;
    }

    void OnMouseDrag()
    {
        MousePress = true;

        // The depth is distance - 1.5, which is 18.5 world units from the camera with the default,
        // so the grenade follows the pointer on that plane.
        Vector3 pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, distance - 1.5f);
        Vector3 positi = Camera.main.ScreenToWorldPoint(pos);

        transform.position = positi;
        prstDole = true;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "cev")
        {

            entered = true;
            Debug.Log("entered je " + entered);
        }
    }

    void OnTriggerExit(Collider other)
    {

        if (other.gameObject.tag == "cev") entered = false;
        Debug.Log("entered je " + entered);
    }


    void DodajMetak()
    {
        prstDole = true;
        // DodajMetak inserts a grenade without a drag. While fired is set it only plays Locked,
        // and a grenade that is already loaded plays Locked again below.
        if (!m16_grenade_trigger_script.fired)
        {
            UbaciMetak();
        }
        else
        {
            GameObject gr_go1 = GameObject.Find("m16_016_grenade");
            AudioSource gr_sound = gr_go1.GetComponent<AudioSource>();
            gr_sound.PlayOneShot(Locked);
            Debug.Log("m16_grenade_trigger_script.fired");
        }

        if (granade_loaded)
        {
            GameObject gr_go1 = GameObject.Find("m16_016_grenade");
            AudioSource gr_sound = gr_go1.GetComponent<AudioSource>();
            gr_sound.PlayOneShot(Locked);
            Debug.Log("m16_grenade_script.granade_loaded");
        }



    }
    void UbaciMetak()
    {
        GameObject gr_go = GameObject.Find("m16_016_grenade(Clone)");
        Animation gr_an = gr_go.GetComponent<Animation>();
        // These guards block a second insert while one is animating or already in place.
        if (animRun == false && granade_loaded == false)
        {

            if (m16_grenade_reload.m16_grenade_reloaded == true)
            {
                {
                    // MousePress is true only after a drag. It selects GranUlazi with its sound at
                    // 0.35 s; otherwise GranUlazi2 plays with its sound at 0.5 s. Clearing
                    // MousePress and entered makes the next insert need a fresh drag.
                    if (MousePress)
                    {
                        gr_an.Play("GranUlazi");
                        StartCoroutine(ZvukOdmah());
                    }
                    else
                    {
                        gr_an.Play("GranUlazi2");
                        StartCoroutine(ZvukKasni());
                    }
                    animRun = true;
                    MousePress = false;
                    entered = false;

                    animRun = true;
                    // Loading and the sound coroutine both set granade_loaded, so whichever
                    // finishes first marks the launcher as loaded.
                    StartCoroutine(Loading());
                }
            }
            else
            {

                NeIdeAnim();
            }
        }
    }

    IEnumerator AnimatorOff()
    {
        yield return new WaitForSeconds(0.7f);
        GetComponent<Animation>().Play("GranSpawn");
        yield return new WaitForSeconds(0.1f);
        animRun = false;
    }

    IEnumerator ZvukOdmah()
    {
        yield return new WaitForSeconds(0.35f);
        zvukPatrona();
    }

    IEnumerator ZvukKasni()
    {
        yield return new WaitForSeconds(0.5f);
        zvukPatrona();
    }

    void PrstGore()
    {
        prstDole = false;
    }
    void zvukPatrona()
    {
        GameObject gr_go1 = GameObject.Find("m16_016_grenade(Clone)");
        AudioSource gr_sound = gr_go1.GetComponent<AudioSource>();
        gr_sound.PlayOneShot(Grenade_In);
        granade_loaded = true;
        Debug.Log("PATRONA USLA");
    }
    void OnMouseUp()
    {

        // Releasing outside the barrel snaps the grenade back with Locked. Releasing over the
        // barrel while a grenade is already loaded does nothing.
        if (entered)
        {
            if (!granade_loaded)
            {
                if (m16_grenade_reload.m16_grenade_reloaded)
                {
                    UbaciMetak();
                }
                else
                {
                    NeIdeAnim();
                    Debug.Log("\tPATRONA NIJE USLA OnMouseUp   else");
                }
            }
        }
        else
        {
            NeIdeAnim();
        }
        prstDole = false;
    }

    void NeIdeAnim()
    {
        GameObject gr_go1 = GameObject.Find("m16_016_grenade(Clone)");
        AudioSource gr_sound = gr_go1.GetComponent<AudioSource>();
        gr_sound.PlayOneShot(Locked);
        MousePress = false;
        Animation gr_an = gr_go1.GetComponent<Animation>();
        gr_an.Play("GranSpawn");
    }
    IEnumerator Loading()
    {
        yield return new WaitForSeconds(0.35f);
        granade_loaded = true;
        animRun = false;

        GameObject gr_go1 = GameObject.Find("m16_016_grenade(Clone)");
        // Unity mouse events need a collider, so with it disabled the loaded grenade can no longer
        // be clicked or dragged.
        BoxCollider gr_coll = gr_go1.GetComponent<BoxCollider>();
        gr_coll.enabled = false;


        yield return new WaitForSeconds(0.297f);
        // Shown 0.647 s after the insert began, the shell sprite marks the loaded round; the
        // reload script hides it on ejection.
        SpriteRenderer shell = GameObject.Find("ShellPart").GetComponent<SpriteRenderer>();
        shell.enabled = true;

    }

    void UnistiME()
    {
        Destroy(gameObject);
    }

}
