/*
 * Keeps the shotgun shell count as a static and shows it as count/max in "txt_bullets_num" every
 * frame. It also derives full_sp and the reload flag from the count. Start resets the count to
 * zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class spas_bullets : MonoBehaviour {
	public static int Bullets_SP = 8;
	public static int max_bullets = 8;
	public static bool full_sp = false;

	spas_bullets bullets_sp;

	public static void inc_bulets_spas() {
		Bullets_SP += 1;
	}

	// ------- Use this for initialization
	void Start() {
		GameObject go1 = GameObject.Find("txt_bullets_num");
		if (go1 == null) {
			Debug.LogError("Couldn't find an object with tag 'txt_bullets_num' . ");
		}
		else bullets_sp = go1.GetComponent<spas_bullets>();
		Bullets_SP = 0;
	}

	//--------- Update is called once per frame
	void Update() {
		{
			GameObject.Find ("txt_bullets_num").GetComponent<Text>().text = Bullets_SP.ToString () + "/" + max_bullets.ToString ();
		}

		// An empty gun needs a fresh reload, so reaching 0 clears sp_OnceReloaded.
		if (Bullets_SP == 0) {
			sp_reload_right_script.sp_OnceReloaded = false;
		}

		// At the maximum, full_sp is set unless a reload has completed and no shot has been fired
		// yet; at max plus one (9 by default) it is always set.
		if (Bullets_SP == max_bullets) {
			full_sp = true;

			if (sp_reload_right_script.sp_OnceReloaded && !sp_trigger.sp_shooted) {
				full_sp = false;
			}
		}
		if (Bullets_SP == max_bullets + 1) {
			full_sp = true;

		}
	}

	public void dec_bulets_spas() {
		if (main_init._unlimitAmmo == false) {			
			Bullets_SP -= 1;		
			if (Bullets_SP < 0) {
				Bullets_SP = 0;
			} 
		}
	}

	// -------------
	public void set_bulets_spas(int i) {
		Bullets_SP = i;
	}	
}    // end Class spas_bullets
