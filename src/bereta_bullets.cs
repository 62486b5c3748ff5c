/*
 * Holds the pistol's round count in static fields shared with the other scripts, and writes it as
 * count/max to the "txt_bullets_num" text every frame. Start sets the count to 0. Update clears
 * be_reload_script.be_OnceReloaded when the count is 0, and set_bulets_be clears it when the count
 * is set to exactly max_bullets.
 */
using UnityEngine;
using UnityEngine.UI;

public class bereta_bullets : MonoBehaviour
{
    private bereta_bullets bullets_be;
    public static int Bullets_Be = 9;
    public static int max_bullets = 9;
    public static void inc_bulets_be() {
        Bullets_Be++;
}

   
    void Start ()
    {
        GameObject bulletTextGameObject = GameObject.Find("txt_bullets_num");

        if (bulletTextGameObject == null)
        {
            Debug.LogError("Couldn't find an object with tag 'txt_bullets_num' . ");
        }

        else bullets_be = bulletTextGameObject.GetComponent<bereta_bullets>();

        

        bereta_bullets.Bullets_Be = 0;
    }

    void Update()
    {
       GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "" + Bullets_Be.ToString() + "/" + max_bullets.ToString();
       if(Bullets_Be==0)
        {
            be_reload_script.be_OnceReloaded = false;
        }
    }

    /// <summary>
    /// Does nothing while main_init._unlimitAmmo is set. Otherwise the count stops at 0.
    /// </summary>
    public void dec_bulets_be()
    {
        if (!main_init._unlimitAmmo )
        {
            Bullets_Be--;
            if (Bullets_Be < 0)
            {
                Bullets_Be = 0;
            }
        }
    }

    /// <summary>
    /// Accepts any value, such as the 10 passed by be_clip_script. Only a value equal to
    /// max_bullets clears the chambered flag.
    /// </summary>
    public void set_bulets_be(int i)
    {
        Bullets_Be = i;
           if (Bullets_Be == max_bullets)
           {
            be_reload_script.be_OnceReloaded = false;
           }
    }
}
