/*
 * Keeps the Winchester round count in static fields, writes it as count/max to the text object
 * each frame, and derives full_wn, which the bullet-loading script checks before adding a shell.
 */
using UnityEngine;
using UnityEngine.UI;
public class winchester_bullets : MonoBehaviour {
    public static int Bullets_Win = 5;
    public static int max_bullets = 5;
    private winchester_bullets bullets_win;
    public static bool full_wn;

    public static void inc_bulets_win() {
        Bullets_Win++;
    }

    void Start() {
        GameObject bullets_hook = GameObject.Find("txt_bullets_num");
        if(bullets_hook == null) {
            Debug.LogError("Couldn't find an object with tag 'txt_bullets_num' . ");
        }
        else bullets_win = bullets_hook.GetComponent<winchester_bullets>();

        // Starts empty regardless of the initializer.
        Bullets_Win = 0;
    }

    void Update() {
        GameObject.Find("txt_bullets_num").GetComponent<Text>().text = Bullets_Win.ToString()+ "/" + max_bullets.ToString();

        // full_wn is rebuilt each frame: 4 or fewer is not full, 5 is full unless a round is
        // chambered and unfired, and 6 is always full; zero also clears
        // wn_reload_part.wn_OnceReloaded.
        if (Bullets_Win<= 4) {
            full_wn = false;
        }
        
        if (Bullets_Win == 0) {
            wn_reload_part.wn_OnceReloaded = false;
            full_wn = false;
        }

        if(Bullets_Win == max_bullets) {
          full_wn = true;
          
          if(wn_reload_part.wn_OnceReloaded == true && wn_trigger.shooted == false) {
              full_wn = false;
           }
        }

        if (Bullets_Win == max_bullets + 1) {
            full_wn = true;
        }

    }

    public void dec_bulets_win() {
        if (!main_init._unlimitAmmo)
        {
            Bullets_Win--;
            if (Bullets_Win < 0)
            {
                Bullets_Win = 0;
            }
        }
    }

    public void set_bulets_win(int i) {
        Bullets_Win = i;
    }

}
