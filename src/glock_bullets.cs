/*
 * Holds the glock's round count in static fields shared with the other scripts, and writes it as
 * count/max to the "txt_bullets_num" text every frame. Start sets the count to 0. Update clears
 * gl_reload_script.gl_OnceReloaded when the count is 0, and set_bulets_gl clears it when the count
 * is set to exactly max_bullets.
 */
using UnityEngine;
using UnityEngine.UI;

public class glock_bullets : MonoBehaviour
{
    private glock_bullets bullets_gl;
    public static int Bullets_Gl = 9;
    public static int max_bullets = 9;
    public static void inc_bulets_gl() {
        Bullets_Gl++;
}

   
    void Start ()
    {
        GameObject bulletTextGameObject = GameObject.Find("txt_bullets_num");

        if (bulletTextGameObject == null)
        {
            Debug.LogError("Couldn't find an object with tag 'txt_bullets_num' . ");
        }

        else bullets_gl = bulletTextGameObject.GetComponent<glock_bullets>();


        glock_bullets.Bullets_Gl = 0;
    }

    void Update()
    {
        GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "" + Bullets_Gl.ToString() + "/" + max_bullets.ToString();

        if(Bullets_Gl==0)
        {
            gl_reload_script.gl_OnceReloaded = false;
        }


    }

    /// <summary>
    /// Does nothing while main_init._unlimitAmmo is set. Otherwise the count stops at 0.
    /// </summary>
    public void dec_bulets_gl()
    {
        if (!main_init._unlimitAmmo )
        {
            Bullets_Gl--;
            if (Bullets_Gl < 0)
            {
                Bullets_Gl = 0;
            }
        }
      
    }

    /// <summary>
    /// Accepts any value without a range check. Only a value equal to max_bullets clears the
    /// chambered flag.
    /// </summary>
    public void set_bulets_gl(int i)
    {
        Bullets_Gl = i;

        if (Bullets_Gl == max_bullets)
        {
            gl_reload_script.gl_OnceReloaded = false;
        }
    }
}
