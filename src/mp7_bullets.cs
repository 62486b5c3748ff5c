/*
 * Keeps the MP7 round count in static fields that the clip and reload scripts share, and every
 * frame writes it as "count/max" into the text object named txt_bullets_num.
 */
using UnityEngine;
using UnityEngine.UI;

public class mp7_bullets : MonoBehaviour {

	mp7_bullets bullets_mp7;

	public static int Bullets_MP7 = 30;
	public static int max_bullets = 30;

	public static void inc_bulets_mp7 (){

		Bullets_MP7 = Bullets_MP7 + 1;
	}

	void Start () {
		GameObject mp7_txt_bullets = GameObject.Find("txt_bullets_num");
		// assert
		if (mp7_txt_bullets == null) {
			Debug.LogError ("Couldn't find an object with tag 'txt_bullets_num' . ");
		}

		else bullets_mp7 = mp7_txt_bullets.GetComponent<mp7_bullets> ();
		// The weapon starts with an empty count, which mp_clip_script changes when a magazine goes
		// in.
		Bullets_MP7 = 0; //// MAX Bullets 30   ////
	}

	void Update () {
		GameObject mp7_Num_Mag = GameObject.Find("txt_bullets_num");
		mp7_Num_Mag.GetComponent<Text>().text = Bullets_MP7.ToString()+"/"+max_bullets.ToString();

		// An empty count clears mp_reload.mp_OnceReloaded, so the next handle pull takes the
		// first-cock path again.
		if(Bullets_MP7==0){mp_reload.mp_OnceReloaded=false;}
	}

	public void dec_bulets_mp7 (){
		// With unlimited ammo on, the count never drops; otherwise it stops at zero.
		if(!main_init._unlimitAmmo){
			Bullets_MP7 = Bullets_MP7 - 1;
			if (Bullets_MP7<0) { Bullets_MP7=0; }
		}
	}

	public void set_bulets_mp7 (int i){
		Bullets_MP7=i;
		// Setting a full count also clears the chambered flag.
		if(Bullets_MP7==max_bullets){mp_reload.mp_OnceReloaded=false;}
	}

}
