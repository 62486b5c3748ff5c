using UnityEngine;

public class be_back_trigger : MonoBehaviour {

public AudioClip GUN_COCK;
    private GameObject wn_go;
    private Animation wn_an;
    public static bool be_trigger = false;


    void Start()
    {
        
        be_back_trigger.be_trigger = false;
    }
    void OnEnable () {
        wn_go = GameObject.Find("be_004_back_trigger");
        wn_an = wn_go.GetComponent<Animation>();

    }
	
	public void b_trig_back () {
      
            wn_an["be_back_trigger_back"].normalizedTime = 0.0f;
            wn_an["be_back_trigger_back"].speed = 1.0f;
            wn_an.CrossFade("be_back_trigger_back");
        }

    public void b_trig_fwd()
    {

        wn_an["be_back_trigger_back"].normalizedTime = 1.0f;
        wn_an["be_back_trigger_back"].speed = -1.0f;
        wn_an.CrossFade("be_back_trigger_back");
    }

     public void b_trig_fwdX4()
    {

        wn_an["be_back_trigger_back"].normalizedTime = 1.0f;
        wn_an["be_back_trigger_back"].speed = -4.0f;
        wn_an.CrossFade("be_back_trigger_back");
    }

        void OnMouseDown()
        {

        GameObject wn_go = GameObject.Find("be_004_back_trigger");
        AudioSource wn_an = wn_go.GetComponent<AudioSource>();

        if (!be_trigger)
            {
                be_back_trigger.be_trigger = true;
                b_trig_back();
                wn_an.PlayOneShot(GUN_COCK);
            }
            else if (be_back_trigger.be_trigger)
            {
                be_back_trigger.be_trigger = false;
                b_trig_fwd();
                wn_an.PlayOneShot(GUN_COCK);
            }
        }
	
}
