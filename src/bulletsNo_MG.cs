/*
 * Keeps a shared ammo count in the static Bullets and writes it as "Bullets/max" into the text
 * object txt_bullets_num each frame. It clears gizmo_MG.OnceReloaded when the count reaches 0 or
 * is set to 100.
 */
using UnityEngine;
using UnityEngine.UI;

public class bulletsNo_MG : MonoBehaviour {

	public int brojMetkova;
	public static int max_bullets;


	void Start () {
		GameObject temp = GameObject.Find("txt_bullets_num");
		
		if (temp == null){
			Debug.LogError("Couldn't find an object with tag 'txt_bullets_num' . ");
		}
		else
			bullets = temp.GetComponent<bulletsNo_MG>();
		// Start resets the shared count to 0 for every instance.
		Bullets = 0;
	}


	public void dec_bulets(){
		// While main_init._unlimitAmmo is set, the count is left unchanged. Otherwise it never
		// drops below 0.
		if(!main_init._unlimitAmmo){
			Bullets--;
			if (Bullets < 0 ) Bullets = 0;
		}
	}

	public void set_bulets(int i){
		Bullets = i;
		if (Bullets == 100) {
			gizmo_MG.OnceReloaded = false;
		}
	}

	private bulletsNo_MG bullets;
	public static int Bullets = 0;
	public static void inc_bulets(){
		Bullets++;
	}
	void Update () {
		// max_bullets mirrors this instance's brojMetkova every frame.
		max_bullets = brojMetkova;
		if (GameObject.Find ("txt_bullets_num") != null) {
			GameObject.Find ("txt_bullets_num").GetComponent<Text> ().text = Bullets.ToString () + "/" + max_bullets.ToString();

		}
		if (Bullets == 0) {
			gizmo_MG.OnceReloaded = false;
		}
	}
}
