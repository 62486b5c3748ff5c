/*
 * Holds the T21 round count in statics and writes it as count/max to txt_bullets_num every frame.
 * A count of zero clears OnceReloaded.
 */
using UnityEngine;
using UnityEngine.UI;

public class t21_bullets : MonoBehaviour {

	public static int Bullets_T21 = 30;
	public static int max_bullets = 30;

	void Start () {
		Bullets_T21 = 0;
	}

	void Update () {
		GameObject t21_Num_Mag = GameObject.Find("txt_bullets_num");
		t21_Num_Mag.GetComponent<Text>().text = Bullets_T21.ToString()+"/"+max_bullets.ToString();

		if(Bullets_T21==0){t21_reload_script.t21_OnceReloaded=false;}
	}

	public void dec_bulets_t21 (){
		if(!main_init._unlimitAmmo){
			Bullets_T21 = Bullets_T21 - 1;
			if (Bullets_T21<0) { Bullets_T21=0; }
		}
	}

	public void set_bulets_t21 (int i){
		Bullets_T21=i;
		// Filling to exactly max (30) clears OnceReloaded, but the 31 given when a round is
		// chambered does not.
		if(Bullets_T21==max_bullets){t21_reload_script.t21_OnceReloaded=false;}
	}

}
