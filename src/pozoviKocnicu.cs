/*
 * Turns a swipe on this object into locking or unlocking the shared swipeLockShotgun state.
 * OnMouseDown stores the press point, and OnMouseUp takes the unit direction to the release point.
 * It then sends LockOn or LockOff to the object named lock, sets locked and auto, and starts a
 * coroutine that flips done a moment later. A swipe toward the state already held plays the off
 * clip instead.
 */
using UnityEngine;
using System.Collections;

public class pozoviKocnicu : MonoBehaviour {

	Vector2 firstPressPos;
	Vector2 secondPressPos;
	Vector2 currentSwipe;
  Quaternion originalLocalRotation;
  public AudioClip off;
  AudioSource aud;

  /// <summary>
  /// Shared busy flag: it is set when a lock change starts and cleared by DoneFalse or DoneTrue
  /// about 2.07 seconds later, and while it is set OnMouseUp ignores swipes.
  /// </summary>
  public static bool animRun;

  void Start ()
  {
    swipeLockShotgun.done = false;
    aud = GetComponent<AudioSource>();
    animRun = false;
  }

	void OnMouseDown() {
        firstPressPos = new Vector2(Input.mousePosition.x ,Input.mousePosition.y);
		
	}

  /// <summary>
  /// Clears done after 0.07 s, then releases animRun after two more seconds; DoneTrue does the same
  /// but sets done.
  /// </summary>
  IEnumerator DoneFalse(){
    yield return new WaitForSeconds(0.07f);
    swipeLockShotgun.done = false;
    yield return new WaitForSeconds(2f);
    animRun = false;
  }

  IEnumerator DoneTrue(){
    yield return new WaitForSeconds(0.07f);
    swipeLockShotgun.done = true;
    yield return new WaitForSeconds(2f);
    animRun = false;
  }

	void OnMouseUp() {
        secondPressPos = new Vector2(Input.mousePosition.x ,Input.mousePosition.y);
        currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
        // Example: a press at (100,200) and a release at (300,210) give (200,10), which normalizes
        // to about (0.999,0.05) and matches only the right-swipe test. On a unit vector the four
        // direction ranges do not overlap, so at most one branch runs. A tap with no movement
        // stays (0,0) and matches none.
        currentSwipe.Normalize();
        if(!animRun){
          if(currentSwipe.x > 0f && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
          {
            if(swipeLockShotgun.done){
              animRun = true;
              GameObject.Find("lock").SendMessage("LockOn");
              swipeLockShotgun.locked = true;
              swipeLockShotgun.auto = false;
              StartCoroutine(DoneFalse());
            }else{
              aud.PlayOneShot(off);
            }
          }
          if(currentSwipe.x < 0f && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
          {
            if(!swipeLockShotgun.done){
              animRun = true;
              GameObject.Find("lock").SendMessage("LockOff");
              swipeLockShotgun.locked = false;
              swipeLockShotgun.auto = true;
              StartCoroutine(DoneTrue());
            }else{
              aud.PlayOneShot(off);
            }
          }
          //gore
          if(currentSwipe.y > 0f && currentSwipe.x > -0.85f && currentSwipe.x < 0.85f)
          {
            if(!swipeLockShotgun.done){
              animRun = true;
              GameObject.Find("lock").SendMessage("LockOff");
              swipeLockShotgun.locked = false;
              swipeLockShotgun.auto = true;
              StartCoroutine(DoneTrue());
            }else{
              aud.PlayOneShot(off);
            }
          }
          //dole
          if(currentSwipe.y < 0f && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f)
          {
            if(swipeLockShotgun.done){
              animRun = true;
              GameObject.Find("lock").SendMessage("LockOn");
              swipeLockShotgun.locked = true;
              swipeLockShotgun.auto = false;
              StartCoroutine(DoneFalse());
            }else{
              aud.PlayOneShot(off);
            }
          }
        }
    }

}
