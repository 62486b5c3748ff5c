/*
 * Keeps the uzi's round count in static fields, with a maximum of 32 and a starting count of 0 set
 * in Start, and writes count/max to the txt_bullets_num text each frame. Reaching 0, or being set
 * to the full count, clears uz_OnceReloaded so a charging pull is needed. Decrements are skipped
 * under main_init._unlimitAmmo and never go below 0.
 */
using UnityEngine;
using UnityEngine.UI;


public class uzi_bullets : MonoBehaviour
{
    public static int Bullets_uzi = 32;
    public static int max_bullets = 32;

    uzi_bullets bullets_uzi;

    public static void inc_bulets_uzi()
    {
        Bullets_uzi++;
    }

    void Start()
    {
        GameObject temp1 = GameObject.Find("txt_bullets_num");

        if (temp1 == null)
        {
            Debug.LogError("Couldn't find an object with tag 'txt_bullets_num' . ");
        }
        else bullets_uzi = temp1.GetComponent<uzi_bullets>();
        Bullets_uzi = 0;
    }

    void Update()
    {
        GameObject.Find("txt_bullets_num").GetComponent<Text>().text = (Bullets_uzi + "/" +  max_bullets);
        if (Bullets_uzi == 0)
        {
            uz_reload_script.uz_OnceReloaded = false;
        }
    }

    public void dec_bulets_uzi()
    {
        if (main_init._unlimitAmmo == false)
        {
            Bullets_uzi--;
            if (Bullets_uzi < 0)
                Bullets_uzi = 0;
        }
    }

    public void set_bulets_uzi(int i)
    {
        Bullets_uzi = i;
        if (Bullets_uzi == max_bullets)
        {
            uz_reload_script.uz_OnceReloaded = false;
        }
    }
}
