/*
 * Holds the assault rifle round count as static state shared with the trigger and clip scripts.
 * Each frame it shows the count as text, such as "12/30", and clears as_OnceReloaded whenever the
 * count is zero or is set to the maximum.
 */
using UnityEngine;
using UnityEngine.UI;

public class assault_bullets : MonoBehaviour
{

    public static void inc_bulets_ar()
    {
        Bullets_AR = Bullets_AR + 1;
    }

    public static int Bullets_AR = 30;
    public static int max_bullets = 30;

    assault_bullets bullets_ar;

    void Start()
    {

        GameObject bulletsText_go = GameObject.Find("txt_bullets_num");
        if (bulletsText_go == null)
        {
            Debug.LogError("Couldn't find an object with tag 'txt_bullets_num' . ");
        }
        else bullets_ar = bulletsText_go.GetComponent<assault_bullets>();

        // Start overwrites the initializer value of 30, so play begins with an empty magazine.
        Bullets_AR = 0;


    }


    void Update()
    {
        GameObject bulletsText_go = GameObject.Find("txt_bullets_num");
        Text bulletsText;
        bulletsText = bulletsText_go.GetComponent<Text>();
        bulletsText.text = Bullets_AR.ToString() + "/" + max_bullets.ToString();


        // as_trigger treats a false as_OnceReloaded as a dry click, so an empty weapon cannot
        // fire.
        if (Bullets_AR == 0)
        {
            as_reload_script.as_OnceReloaded = false;
        }
    }


    public void dec_bulets_ar()
    {
        // With unlimited ammo the count never changes. Otherwise it drops by one and never goes
        // below zero.
        if (main_init._unlimitAmmo == false)
        {
            Bullets_AR = Bullets_AR - 1;
            if (Bullets_AR < 0)
            {
                Bullets_AR = 0;
            }
        }
    }

    public void set_bulets_ar(int i)
    {

        Bullets_AR = i;

        if (Bullets_AR == max_bullets)
        {
            as_reload_script.as_OnceReloaded = false;
        }


    }

}
