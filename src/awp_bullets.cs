/*
 * Holds the sniper's round count in static fields read by the clip, reload and trigger scripts,
 * writes it to the text object as count/max each frame, and clears awp_reload.awp_Once_Reloaded
 * whenever the count reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;
public class awp_bullets : MonoBehaviour {
    public static int Bullets_Awp = 5;
    public static int max_bullets = 5;

    private awp_bullets bullets_awp;

    public static void inc_bulets_awp() {
        Bullets_Awp++;
    }

    void Start() {
        GameObject bullets_hook = GameObject.Find("txt_bullets_num");
        if(bullets_hook == null) {
            Debug.LogError("Couldn't find an object with tag 'txt_bullets_num' . ");
        }
        else bullets_awp = bullets_hook.GetComponent<awp_bullets>();

        // Overrides the initializer, so each scene starts empty until a clip goes in.
        Bullets_Awp = 0;
    }

    void Update() {
        GameObject.Find("txt_bullets_num").GetComponent<Text>().text = Bullets_Awp.ToString() + "/" + max_bullets.ToString();

        if(Bullets_Awp==0) {
            awp_reload.awp_Once_Reloaded = false;
        }
    }

    public void dec_bulets_awp() {
        if (!main_init._unlimitAmmo)
        {
            Bullets_Awp--;
            if (Bullets_Awp < 0)
            {
                Bullets_Awp = 0;
            }
        }
    }

    public void set_bulets_awp(int i) {
        Bullets_Awp = i;
    }
}
