using UnityEngine;

public class he_reload_script : MonoBehaviour {

	public static bool he_OnceReloaded;

}
