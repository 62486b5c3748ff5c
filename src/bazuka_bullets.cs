/*
 * Holds a static bazooka ammo count that other code raises, lowers or sets, and writes it into the
 * "txt_bullets_num" text every frame. Start resets the count to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class bazuka_bullets : MonoBehaviour {
	public static int Bullets_BZ = 1;
	bazuka_bullets bullets_bz;
	public static void inc_bulets_bz() {
		Bullets_BZ += 1;
	}
	void Start() {
		GameObject go1 = GameObject.Find("txt_bullets_num");
		if (go1 == null) {
			Debug.LogError("Couldn't find an object with tag 'txt_bullets_num' . ");
		}
		else bullets_bz = go1.GetComponent<bazuka_bullets>();
		Bullets_BZ = 0;
	}
	void Update() {
		GameObject.Find ("txt_bullets_num").GetComponent<Text>().text = Bullets_BZ.ToString ();
	}

	public void dec_bulets_bz() {
		// Lowers the count only when unlimited ammo is off, and clamps it at zero so an extra call
		// leaves 0.
		if (main_init._unlimitAmmo == false) {			
			Bullets_BZ -= 1;		
			if (Bullets_BZ < 0) {
				Bullets_BZ = 0;
			} 
		}
	}	
	// -------------
	public void set_bulets_bz(int i) {
		Bullets_BZ = i;
	}	
}
