using UnityEngine;

public class he_trigger : MonoBehaviour {

	public static int P = 0;

}
