/*
 * Opens and closes a handle by playing the clip handleAnimIn forward or backward, with handleOut
 * tracking the current state. It is driven either by DodajBarut or by a mouse swipe, measured
 * between mouse down and mouse up. DodajBarut sets OnClick, so the next mouse down toggles the
 * handle again instead of starting a swipe, and every mouse up clears that flag.
 */
using UnityEngine;

public class kundakMG : MonoBehaviour {
	
	// swipe
	private Vector2 firstPressPos;					//pozicija prvog prsta
	private Vector2 secondPressPos;					// pozicija drugog prsta
	private Vector2 currentSwipe;					// razlika pozicija prvog i drugog prsta
	
	// za postavljanje do pocetne pozicije
	private Quaternion originalLocalRotation;
	
	// sta sa kundakom
	private bool handleOut;
	private bool OnClick;			

	private AudioSource buttAud;
	private Animation buttAnim;
	
	
	void Start () {
		
		OnClick = false;
		handleOut = false;
		
		buttAud = GetComponent <AudioSource> ();
		buttAnim = GetComponent <Animation> ();
		
	}
	
	/// <summary>
	/// From closed it plays the clip from its start at speed 1. From open it starts at the end with
	/// speed -1, so the same clip runs in reverse.
	/// </summary>
	public void DodajBarut () {	
		
		OnClick = true;
		
		if (!handleOut) {
			
			buttAnim ["handleAnimIn"].normalizedTime = 0;
			buttAnim ["handleAnimIn"].speed = 1;
			buttAnim.CrossFade ("handleAnimIn");
			
			buttAud.pitch = 0.96f;
			handleOut = true;
			
		} else {
			
			buttAnim ["handleAnimIn"].normalizedTime = 1;
			buttAnim ["handleAnimIn"].speed = -1;
			buttAnim.CrossFade ("handleAnimIn");
			
			buttAud.pitch = 1.1f;
			handleOut = false;
		}		
		buttAud.Play ();
		
	} 
	void OnMouseDown () {
		
		if (OnClick) {
			
			DodajBarut ();
			
		} else {
			
			firstPressPos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
		}
		
	}
	
	void OnMouseUp () {
		
		if (!OnClick) {
						
			secondPressPos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
			
			// After normalizing, |y| < 0.5 means within about 30 degrees of horizontal. A click
			// with no movement stays a zero vector, matches no branch, and only replays the sound
			// at its last pitch.
			currentSwipe = new Vector2 (secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
			
			// normalizacija osa
			currentSwipe.Normalize ();
			
			//  (drzi desno) ZATVARANJE   
			if ((currentSwipe.x > 0f) && (currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)) {
				
				// A swipe toward the state the handle is already in only plays the sound at pitch
				// 1.8.
				if (handleOut) {
					buttAnim ["handleAnimIn"].normalizedTime = 1;
					buttAnim ["handleAnimIn"].speed = -1;
					buttAnim.CrossFade ("handleAnimIn");
					
					buttAud.pitch = 0.96f;
					handleOut = false;
					
				} else {
					buttAud.pitch = 1.8f;
				}
			}
			
			// (drzi lijevo) OTVARANJE
			if ((currentSwipe.x < 0f && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)) {
				
				if (!handleOut) {
					buttAnim ["handleAnimIn"].normalizedTime = 0;
					buttAnim ["handleAnimIn"].speed = 1;
					buttAnim.CrossFade ("handleAnimIn");
					
					buttAud.pitch = 1.1f;
					handleOut = true;
					
				} else {
					buttAud.pitch = 1.8f;
				}
			}
			
			// A downward swipe within about 60 degrees of vertical also opens the handle.
			if (currentSwipe.y < 0f && (currentSwipe.x > -0.87f && currentSwipe.x < 0.87f)) {
				
				if (!handleOut) {
					buttAnim ["handleAnimIn"].normalizedTime = 0;
					buttAnim ["handleAnimIn"].speed = 1;
					buttAnim.CrossFade ("handleAnimIn");
					
					buttAud.pitch = 1.1f;
					handleOut = true;
					
				} else {
					buttAud.pitch = 1.8f;
				}
			}
			
			buttAud.Play ();
		}
		
		OnClick = false;
	}
}
