/*
 * Static HK round count and maximum. Start empties the count despite its initializer. Update
 * redraws "count/max" each frame and clears he_OnceReloaded at 0. Decrementing is skipped under
 * unlimited ammo, and setting the count to full also clears the chamber flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class hekler_bullets : MonoBehaviour
{
    public static int Bullets_HE = 30;
    public static int max_bullets = 30;

    void Start ()
    {
        hekler_bullets.Bullets_HE = 0;
    }

    void Update()
    {
       GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "" + Bullets_HE.ToString() + "/" + max_bullets.ToString();
       if(Bullets_HE==0)
        {
            he_reload_script.he_OnceReloaded = false;
        }
    }

    public void dec_bulets_he()
    {
        if (!main_init._unlimitAmmo)
            Bullets_HE = Bullets_HE - 1;
    }

    public void set_bulets_he(int i)
    {
        Bullets_HE = i;
           if (Bullets_HE == max_bullets)
           {
            he_reload_script.he_OnceReloaded = false;
           }
    }
}
