/*
 * Tracks the M16 magazine count in static fields shared with the clip and reload scripts, redraws
 * it as "count/max" every frame, and clears the reload flag whenever the magazine is empty or
 * exactly full.
 */
using UnityEngine;
using UnityEngine.UI;

public class m16_bullets : MonoBehaviour
{
    public static int Bullets_M16 = 30;
    public static int max_bullets = 30;
    m16_bullets bullets_m;

    public static void inc_bulets_m()
    {
        Bullets_M16++;
    }
    void Start()
    {
        GameObject gObject = GameObject.Find("txt_bullets_num");
        if (gObject == null)
        {
            Debug.LogError("Couldn't find an object with tag 'txt_bullets_num' . ");
        }
        else bullets_m = gObject.GetComponent<m16_bullets>();
        // Start zeroes the count, overwriting the initializer of 30, so the magazine starts empty
        // until a clip is inserted.
        Bullets_M16 = 0;

    }

    void Update()
    {
        GameObject.Find("txt_bullets_num").GetComponent<Text>().text = Bullets_M16.ToString() + "/" + max_bullets.ToString();
        if (Bullets_M16 == 0)
        {   // ako je prazan magazin m16
            m16_reload_script.m16_OnceReloaded = false;
        }


    }

    public void dec_bulets_m()
    {   // napravio unlimit ammo
        if (!main_init._unlimitAmmo)
        {
            Bullets_M16--;
            // The count is clamped at zero, so firing on an empty magazine leaves it at 0.
            if (Bullets_M16 < 0)
            {
                Bullets_M16 = 0;
            }
        }
    }

    public void set_bulets_m(int i)
    {
        Bullets_M16 = i;
        if (Bullets_M16 == max_bullets)
        {
            m16_reload_script.m16_OnceReloaded = false;
        }
    }
}
