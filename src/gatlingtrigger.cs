using UnityEngine;

// The machine gun's trigger (on `trigger`); only the members its siblings read are here.
public class gatlingtrigger : MonoBehaviour {

	public static int P;		// shots since the last ad (PanelUp_MG)
	public bool M1911;			// read by swipeHoriz_MG.FullAuto

}
