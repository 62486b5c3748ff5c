/*
 * Measures a one-finger swipe and stores its signed length in the static length field for other
 * code to read. Update follows the first touch's phases, and SW records whether that touch moved
 * before lifting.
 */
using UnityEngine;

public class _swipe : MonoBehaviour {

	private Vector3 final;
	private Vector3 startpos;
	private Vector3 endpos;
	private bool SW;
	public static float length = 0;
	void Start () {
	
	}
	void Update () {
		if(Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				Debug.Log("TouchPhase.Began");
				final = Vector3.zero;
				length = 0;
				SW = false;
				// Screen y goes into z, so the vector lies in the x-z plane with y at 0.
				startpos = new Vector3 (Input.GetTouch (0).position.x, 0.0f, Input.GetTouch (0).position.y);
			}
		}
		if(Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Moved){
				SW = true;
			}
		}
		if(Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Stationary){
				SW = false;
			}
		}
		if(Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Canceled){
				SW = false;
			}
		}
		if(Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Ended){
				Debug.Log("TouchPhase.Ended");
				// If the finger was stationary just before lifting, SW is false and length stays
				// at 0 from Began.
				if(SW){
					endpos = new Vector3 (Input.GetTouch (0).position.x, 0.0f, Input.GetTouch (0).position.y);
					final = endpos - startpos;
					length = final.magnitude;
					// A leftward swipe gets a negative length. A swipe from x 400 to x 100 with no
					// vertical travel gives -300.
					if (startpos.x > endpos.x) {
						length = -length;
					}
				}
			}
		}
	}
}
