/*
 * Rifle ammo counter. Bullets is static, so the handles read it directly. Update redraws
 * "current/max" each frame, and a count of zero clears both handles' OnceReloaded flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class bulletsNo : MonoBehaviour {

	public int brojMetkova;
	public static int max_bullets;

	void Start () {
		if (GameObject.Find("txt_bullets_num") == null){
			Debug.LogError("Couldn't find an object with tag 'txt_bullets_num' . ");
		}
		Bullets = 0;
	}

	public void set_bulets(int i){
		Bullets = i;
	}

	public static int Bullets = 0;

	void Update () {
		max_bullets = brojMetkova;
		if (GameObject.Find ("txt_bullets_num") != null) {
			GameObject.Find ("txt_bullets_num").GetComponent<Text> ().text = Bullets.ToString () + "/" + max_bullets.ToString();
		}
		if (Bullets == 0) {
			gizmo.OnceReloaded = false;
			gizmoShotgun.OnceReloaded = false;
		}
	}
}
