/*
 * Moves a part between two positions by playing the buttAnimIn clip forward or backward, with a
 * matching sound. buttOut holds the current position. GunStock toggles it, and a mouse drag read
 * in OnMouseUp picks a direction. GunStock also sets OnClick, so the next press calls GunStock
 * again and that release skips the drag before OnClick is cleared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class kundak : MonoBehaviour {

public bool animOnStart;

	private Vector2 firstPressPos;
	private Vector2 secondPressPos;
	private Vector2 currentSwipe;


	private Quaternion originalLocalRotation;
	bool buttOut;
	bool OnClick;

	AudioSource buttAud;
	Animation buttAnim;

	bool startAnim;

	/// <summary>
	/// Start runs after this first OnEnable, so OpenStock waits before using the components Start
	/// fetches. startAnim keeps later enables from replaying the opening.
	/// </summary>
	private void OnEnable()
	{
		if (animOnStart && !startAnim)
			StartCoroutine (OpenStock());
	}

	void Start() {

		OnClick = false;
		buttOut = true;
		startAnim = false;

		buttAud = GetComponent<AudioSource>();
		buttAnim = GetComponent<Animation>();

	}

	IEnumerator OpenStock()
	{
		yield return new WaitForSeconds (0.03f);

		// Played backward from its end at half speed, the clip ends with the part out, which
		// matches buttOut being true after Start.
		buttAnim ["buttAnimIn"].normalizedTime = 1;
		buttAnim ["buttAnimIn"].speed = -0.5f;
		buttAnim.CrossFade ("buttAnimIn");

		buttAud.pitch = 0.96f;
		buttAud.Play();

		yield return new WaitForSeconds (0.17f);
		startAnim = true;
	
	}

	public void GunStock()
	{
		OnClick = true;
		if (buttOut)
		{
			
			buttAnim["buttAnimIn"].normalizedTime = 0f;
			buttAnim ["buttAnimIn"].speed = 1f;
			buttAnim.CrossFade ("buttAnimIn");
			buttAud.pitch = 0.96f;
			buttOut = false;
		}

		else
		{
			
			// Reversed from its end, the same clip brings the part back out, and the sound plays
			// at a higher pitch than going in.
			buttAnim["buttAnimIn"].normalizedTime = 1;
			buttAnim ["buttAnimIn"].speed = -1f;
			buttAnim.CrossFade ("buttAnimIn");
		
			buttAud.pitch = 1.1f;
			buttOut = true;
		}

		buttAud.Play();
	}

	//OnMouseUp PRAVOCRTANJE

		void OnMouseDown()
	{

		if (OnClick == true) 
		{
			GunStock ();
		}
		else 
		{
		firstPressPos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
		}
		
    }

void OnMouseUp()
	{
		if (OnClick == false)
		{
	
	secondPressPos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);

	currentSwipe = new Vector2 (secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
	// After normalizing, a drag counts as horizontal when |y| < 0.5, within 30 degrees of the x
	// axis. It counts as downward when |x| < 0.87, within about 60 degrees of straight down.
	currentSwipe.Normalize ();

/*PRAVOCRTANJE*/
	if (currentSwipe.x > 0 && currentSwipe.y > -0.5 && currentSwipe.y < 0.5) 
		    {
		if (buttOut == true) {
			
			buttAnim["buttAnimIn"].normalizedTime = 0;
			buttAnim ["buttAnimIn"].speed = 1;
			buttAnim.CrossFade ("buttAnimIn");
			buttAud.pitch = 0.96f;
			buttOut = false;

				}

			else
			{
				
				// A drag toward the position already held runs no clip and only raises the pitch
				// of the sound played below.
				buttAud.pitch = 1.8f;
			}
		}
/*LEVOCRTANJE*/
		if (currentSwipe.x < 0 && currentSwipe.y > -0.5 && currentSwipe.y < 0.5) 
		{
			if (buttOut == false) {
			
				buttAnim["buttAnimIn"].normalizedTime = 1;
				buttAnim ["buttAnimIn"].speed = -1f;
				buttAnim.CrossFade ("buttAnimIn");
				buttAud.pitch = 1.1f;
				buttOut = true;
				
			}

			else
			{
				
				buttAud.pitch = 1.8f;
			}
		
		}
   /*DOLECRTANJE*/
		if (currentSwipe.y < 0 && currentSwipe.x > -0.87 && currentSwipe.x < 0.87) {
		// A downward drag toggles whichever position is current.
		if (buttOut == true) {
			
			buttAnim["buttAnimIn"].normalizedTime = 0;
			buttAnim ["buttAnimIn"].speed = 1;
			buttAnim.CrossFade ("buttAnimIn");

			buttAud.pitch = 0.96f;
			buttOut = false;
					}
		else 
					{
			if (buttOut == false) {
				
				buttAnim["buttAnimIn"].normalizedTime = 1;
				buttAnim ["buttAnimIn"].speed = -1f;
				buttAnim.CrossFade ("buttAnimIn");
				buttAud.pitch = 1.1f;
				buttOut = true;
					}
				}
			}
		// This also plays for a zero-length drag, which normalizes to zero and matches no branch,
		// so it uses whatever pitch was set last.
		buttAud.Play();
		}

		OnClick = false;
    }
}
