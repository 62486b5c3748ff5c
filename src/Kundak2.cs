/*
 * Handles drags the same way as kundak, but for handleAnimIn, tracked by handleOut, which starts
 * false and has no opening animation. DodajBarut plays the clip forward when handleOut is true,
 * clearing it, or backward from its end otherwise, setting it, and then plays the sound.
 */
using UnityEngine;

public class kundak2: MonoBehaviour {

	private Vector2 firstPressPos;
	private Vector2 secondPressPos;
	private Vector2 currentSwipe;


	private Quaternion originalLocalRotation;
	bool handleOut;
	bool OnClick;

	AudioSource handleAud;
	Animation handleAnim;

	void Start() {

		OnClick = false;
		handleOut = false;

		handleAud = GetComponent<AudioSource>();
		handleAnim = GetComponent<Animation>();
	}

	public void DodajBarut()
	{
		if (handleOut)
		{
			handleAnim["handleAnimIn"].normalizedTime = 0f;
			handleAnim ["handleAnimIn"].speed = 1f;
			handleAnim.CrossFade ("handleAnimIn");
			handleAud.pitch = 0.96f;
			handleOut = false;
		}

		else
		{
		handleAnim["handleAnimIn"].normalizedTime = 1;
			handleAnim ["handleAnimIn"].speed = -1f;
			handleAnim.CrossFade ("handleAnimIn");
			handleAud.pitch = 1.1f;
			handleOut = true;
		}

		handleAud.Play();
	}

	//OnMouseUp PRAVOCRTANJE

		void OnMouseDown()
		{

		// A press calls DodajBarut only while OnClick is set. Otherwise it records where the drag
		// starts.
		if (OnClick == true) 
		{
			DodajBarut ();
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
		// The unit length lets fixed bounds classify direction: |y| < 0.5 means within 30 degrees
		// of horizontal, and |x| < 0.87 means within about 60 degrees of straight down.
		currentSwipe.Normalize ();

		/*PRAVOCRTANJE*/
		if (currentSwipe.x > 0 && currentSwipe.y > -0.5 && currentSwipe.y < 0.5) 
		{
			if (handleOut == true) {

				handleAnim["handleAnimIn"].normalizedTime = 0;
				handleAnim ["handleAnimIn"].speed = 1;
				handleAnim.CrossFade ("handleAnimIn");
				handleAud.pitch = 0.96f;
				handleOut = false;

			}

			else
			{

				// Dragging toward the state already held runs no clip and only raises the pitch.
				handleAud.pitch = 1.8f;
			}
		}
		/*LEVOCRTANJE*/
		if (currentSwipe.x < 0 && currentSwipe.y > -0.5 && currentSwipe.y < 0.5) 
		{
			if (handleOut == false) {

				handleAnim["handleAnimIn"].normalizedTime = 1;
				handleAnim ["handleAnimIn"].speed = -1f;
				handleAnim.CrossFade ("handleAnimIn");
				handleAud.pitch = 1.1f;
				handleOut = true;

			}

			else
			{

				handleAud.pitch = 1.8f;
			}

		}
		/*DOLECRTANJE*/
		if (currentSwipe.y < 0 && currentSwipe.x > -0.87 && currentSwipe.x < 0.87) {
			// Downward drags toggle: forward from the end state if out, backward from the end
			// otherwise.
			if (handleOut == true) {

				handleAnim["handleAnimIn"].normalizedTime = 0;
				handleAnim ["handleAnimIn"].speed = 1;
				handleAnim.CrossFade ("handleAnimIn");
				handleAud.pitch = 0.96f;
				handleOut = false;
			}
			else 
			{
				if (handleOut == false) {

					handleAnim["handleAnimIn"].normalizedTime = 1;
					handleAnim ["handleAnimIn"].speed = -1f;
					handleAnim.CrossFade ("handleAnimIn");
					handleAud.pitch = 1.1f;
					handleOut = true;
				}
			}
		}
		// This also plays for a zero-length drag, which matches no branch, using the pitch left
		// from before.
		handleAud.Play();
	}
    }
}
