using UnityEngine;

public class be_lock_script : MonoBehaviour
{

    public static bool be_locked = true;
    public static bool be_fire = false;

    public AudioClip Lock;

    void Start()
    {

         be_lock_script.be_locked = true;

         

    }

    void OnMouseUp()
    {

        GameObject wn_go = GameObject.Find("be_004_lock");
        Animation wn_an = wn_go.GetComponent<Animation>();
        GameObject wn_go2 = GameObject.Find("be_004_lock");
        AudioSource wn_an2 = wn_go2.GetComponent<AudioSource>();
      
                if (be_lock_script.be_locked)
                {
                    be_lock_script.be_locked = false;
                    be_fire = true;

                    wn_an.Play("be_lock_up");
                    wn_an2.PlayOneShot(Lock);
           
                }
                else if (be_fire)
                {
           
                    be_fire = false;
                    be_lock_script.be_locked = true;
                    wn_an.Play("be_lock_down");
                    wn_an2.PlayOneShot(Lock);
                }
    }

}
