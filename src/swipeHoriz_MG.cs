/*
 * Turns a mouse or touch drag on this object's collider into a move of a lock selector with either
 * two positions (locked, unlocked) or three (locked, auto, fAutob). It plays clips on the
 * "Kocnica" Animation and sounds on the "lock" AudioSource. OnMouseDown records where the drag
 * starts, and OnMouseUp normalizes the drag and picks a transition for its direction, through
 * lockedOff, LockedOn or direct flag writes. The static locked, auto and fAutob flags are shared
 * by every instance. The per-instance done flag is flipped one frame later by DoneTrue or
 * DoneFalse, and it gates the next transition.
 */
using UnityEngine;
using System.Collections;

public class swipeHoriz_MG : MonoBehaviour {
    private Vector2 firstPressPos;
    private Vector2 secondPressPos;
    private Vector2 currentSwipe;
    private Quaternion originalLocalRotation;
	
	public AudioClip on;
	public AudioClip off;
	public AudioClip lockedsnd;
	
	/// <summary>
	/// Static, so all instances share it. With lockFree, Start sets both auto and fAutob true, and
	/// three-state handling tests auto first, so the auto branch handles the first swipe.
	/// </summary>
	public static bool locked;
	public static bool auto;
	
	//xm8 
	public static bool fAutob;
	public bool lockFree;
	public bool zoomLock;
	public bool threeStates;
	public bool xm8;
	/// <summary>
	/// Set true only by DoneTrue, which every caller starts after setting auto true, and set false
	/// by DoneFalse. Because the change lands at end of frame, a second call in the same frame
	/// still sees the old value.
	/// </summary>
	private bool done = false;
	public bool vertical;
	public bool invert;
	public bool OnClick;
	public bool openPanel;
	
	private Animation anim;
	private AudioSource aud;
	
	//dole
	public static bool prstDole;
	public static bool doneReflect;

	public Vector3 movePosOnZoom43;
	private Vector3 refPos;
	
	public Vector3 movePosOnZoom;
	
	
		
	// Use this for initialization
    void Start() {
		// Start resets the shared statics for each instance, so whichever instance starts last
		// decides the initial state.
		if(lockFree){locked = false; auto =true; fAutob = true;}else{locked = true; auto =false; fAutob=false;}
		
		prstDole = false;
		done = false;
		OnClick = false;
    }

	void OnEnable(){
		// GameObject.Find only sees active objects by name. Objects named "Kocnica" with an
		// Animation and "lock" with an AudioSource must exist here, or GetComponent is called on
		// null and throws.
		anim = GameObject.Find("Kocnica").GetComponent<Animation>();
		
		aud = GameObject.Find("lock").GetComponent<AudioSource>();
	}
	
	
	
	
	/// <summary>
	/// Waits 0.15 s, then places MasterParent_drag by screen aspect. A 16:9 screen (1.78) passes
	/// the 1.55 test and uses movePosOnZoom, while 4:3 (1.33) uses movePosOnZoom43. After that it
	/// calls zoomLock on menu_Zoom via SendMessage.
	/// </summary>
	IEnumerator PromeniPos(){
		yield return new WaitForSeconds(0.15f);
		
		if(Camera.main.aspect >= 1.55){
			GameObject.Find("MasterParent_drag").transform.position = movePosOnZoom;			
			
		}else{
			GameObject.Find("MasterParent_drag").transform.position = movePosOnZoom43;			
			
		}
		GameObject.Find("menu_Zoom").SendMessage("zoomLock");
	}

	
	/// <summary>
	/// Tap alternative to swiping. Setting OnClick makes the next OnMouseUp skip swipe handling and
	/// clear the flag. The toggle goes through lockedOff or LockedOn, which do nothing if done does
	/// not match, e.g. LockedOn in fAutob.
	/// </summary>
	public void LockState(){
			OnClick = true;
			if(locked){
					
					lockedOff();
			}else{
					
					LockedOn();
			}
		
	}
	
/// <summary>
/// While OnClick is true, a press toggles instead of starting a swipe. prstDole stays true while
/// the button is held.
/// </summary>
void OnMouseDown(){
		if(OnClick){LockState();}else{
			firstPressPos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
		}
		prstDole = true;
	
}

	
void OnMouseUp(){
		prstDole = false;
		
		if(!OnClick){
		secondPressPos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
		// Normalizing leaves only direction. A drag of 200 px right and 60 px up becomes about
		// (0.96, 0.29), which counts as right (|y| < 0.5) but not up (x ≥ 0.88). Releasing where
		// the press started gives a zero vector that matches no direction.
		currentSwipe = new Vector2 (secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
		currentSwipe.Normalize ();
		//smer desno
		if (currentSwipe.x > 0 && currentSwipe.y > -0.50f && currentSwipe.y < 0.50f) {
			// Two-state mode, where done means unlocked. A right swipe unlocks, or locks when
			// invert is set, and the other case only plays lockedsnd. With vertical set,
			// horizontal swipes do nothing here.
			if(!threeStates){
						if(!vertical){
								if(invert){
											if(done){
														LockedOn();
												}else{
														aud.PlayOneShot(lockedsnd);
												}
								
								}else{if(!done){if(!vertical){lockedOff();}}else{aud.PlayOneShot(lockedsnd);}}
						}
				}else{
						// Three-state right swipe. Without xm8 it steps fAutob to auto to locked
						// and refuses at locked; with xm8 it steps locked to auto to fAutob and
						// refuses at fAutob.
						if(locked){if(!xm8){aud.PlayOneShot(lockedsnd);    Debug.Log ("  locked   !! ");}else{ lockedOff(); Debug.Log ("  Locked  -   Semi Auto   !! ");} }						
						else if(auto) {
							if(!xm8){	LockedOn();    
								Debug.Log ("   Auto -  LockedOn   !! ");
							}else{
								anim.Play("semi_auto");
								aud.PlayOneShot(on);
								locked = false;
								auto=false;
								fAutob = true;
								// done turns false at end of frame, so LockedOn is refused while
								// in fAutob.
								StartCoroutine (DoneFalse ());
								
								Debug.Log ("  Semi Auto  -   Full Auto   !! ");
							}
							
						}else if(fAutob) {
							if(!xm8){
							anim.Play("fullauto_semi");
							aud.PlayOneShot(on);
							locked = false;
							auto=true;
							fAutob = false;
							StartCoroutine (DoneTrue ());
								Debug.Log ("  FULL Auto - Semi Auto   !! ");
							}else{
							aud.PlayOneShot(lockedsnd);
							Debug.Log("        FULL AUTO   !! ");}
						}else{
								aud.PlayOneShot(lockedsnd);Debug.Log ("  ELSE   !! ");
						}
					
				}
				
		}
		
		//smer gore
		
		if (currentSwipe.y > 0 && currentSwipe.x > -0.88f && currentSwipe.x < 0.88f) {
			
			// In two-state mode an up swipe acts like a right swipe, but it also works when
			// vertical is set.
			if(!threeStates){
					
					if(invert){
								if(done){
												LockedOn();
											}else{
												aud.PlayOneShot(lockedsnd);
											}
					
					
					}else{if(!done){
												lockedOff();
													
					}else{aud.PlayOneShot(lockedsnd);}
				}
			}
			else{
					// Three-state up swipe refuses at locked and locks from auto. From fAutob it
					// moves to auto only when xm8 is set.
					if(locked){aud.PlayOneShot(lockedsnd);Debug.Log ("  locked   !! ");}else{ if(auto) {
									LockedOn();Debug.Log ("   auto -  LockedOn   !! ");
									
								}else{
											if (fAutob) {
													if(!xm8){
														aud.PlayOneShot(lockedsnd);Debug.Log("  FULL Auto    !! ");
													}else{
														anim.Play("fullauto_semi");
														aud.PlayOneShot(on);
														locked = false;
														auto=true;
														fAutob = false;
														StartCoroutine (DoneTrue ());
														Debug.Log ("  FULL Auto - Semi Auto   !! ");
														}
													}
											else{
												aud.PlayOneShot(lockedsnd);Debug.Log ("  ELSE   !! ");
												}
								}
					}
				}
		}
		
		//smer levo
		if (currentSwipe.x < 0 && currentSwipe.y > -0.50f && currentSwipe.y < 0.50f) {
			
			// Mirrors the right swipe: it locks by default and unlocks when invert is set.
			if(!threeStates){if(!vertical){	if(invert){
										if(!done){
													lockedOff();
										}else{
											aud.PlayOneShot(lockedsnd);}
					
									}else{
												if(done){if(!vertical){ LockedOn();}}		
												else{
														aud.PlayOneShot(lockedsnd);
													}
					}
				}
			}
			else{
		
			// The right-swipe table with xm8 swapped; without xm8 it goes locked to auto to
			// fAutob.
			if(locked){if(!xm8){lockedOff(); Debug.Log ("  Locked  -   Semi Auto   !! ");}else{aud.PlayOneShot(lockedsnd);Debug.Log ("  locked   !! ");}}
				else if(auto) {
						
							if(!xm8){
							anim.Play("semi_auto");
							aud.PlayOneShot(on);
							locked = false;
							auto=false;
							fAutob = true;
							StartCoroutine(DoneFalse());
								Debug.Log ("  Semi Auto  -   Full Auto   !! ");
							}else{
							LockedOn(); 
								Debug.Log("   Auto -  LockedOn   !! ");
							}
					}
				else if(fAutob){
						if(!xm8){
						aud.PlayOneShot(lockedsnd);
						Debug.Log("        FULL AUTO   !! ");
						}else{
							anim.Play("fullauto_semi");
							aud.PlayOneShot(on);
							locked = false;
							auto=true;
							fAutob = false;
							StartCoroutine (DoneTrue ());
							Debug.Log ("  FULL Auto - Semi Auto   !! ");
							}
					}
				else {
					aud.PlayOneShot(lockedsnd);Debug.Log ("  ELSE   !! ");}
		}
		}
		//smer dole
		if (currentSwipe.y < 0 && currentSwipe.x > -0.88f && currentSwipe.x < 0.88f) {
			
			
			// Mirrors the up swipe: it locks by default and unlocks with invert.
			if(!threeStates){
					
					if(invert){
								if(!done){
												lockedOff();
											}else{
												aud.PlayOneShot(lockedsnd);
										}
					
					}else{if(done){
												LockedOn();
													
					}else{aud.PlayOneShot(lockedsnd);}
				}
			}
			else{
					// Three-state down swipe unlocks from locked. From auto, only xm8 moves to
					// fAutob, though the log line runs either way. From fAutob, only non-xm8 moves
					// to auto.
					if(locked){lockedOff();Debug.Log ("  Locked  -   Semi Auto   !! ");}else{ if(auto) {
							if(xm8){
							anim.Play("semi_auto");
							aud.PlayOneShot(on);
							locked = false;
							auto=false;
							fAutob = true;
							StartCoroutine(DoneFalse());
								
							}Debug.Log ("  Semi Auto  -   Semi Auto   !! ");
						}else{ 
							if(fAutob){ 
								if(!xm8){
									anim.Play("fullauto_semi");
									aud.PlayOneShot(on);
									locked = false;
									auto=true;
									fAutob = false;
									StartCoroutine (DoneTrue ());
									Debug.Log ("        FULL AUTO  -  SEMI AUTO   !! ");
									}else{
										aud.PlayOneShot(lockedsnd);
										Debug.Log("  fAutob   !! ");
									}
								}else{
									aud.PlayOneShot(lockedsnd);
									Debug.Log ("  ELSE   !! ");
							}
						}
					}
				}
		}
    }
	OnClick = false;
}
	
	/// <summary>
	/// Moves to fAutob only when the "trigger" object's gatlingtrigger.M1911 is false and done is
	/// true, which in practice means from auto.
	/// </summary>
	void FullAuto(){
		if(!GameObject.Find("trigger").GetComponent<gatlingtrigger>().M1911 && done){
			anim.Play("semi_auto");
			aud.PlayOneShot(on);
			fAutob = true;
			auto = false;
			locked = false;
			StartCoroutine(DoneFalse());
			if(openPanel){
					PanelUp_MG.panelOpen = false;
					GameObject.Find("PanelDown").GetComponent<SpriteRenderer>().enabled = false;
					GameObject.Find("PanelUp").GetComponent<SpriteRenderer>().enabled = true;
				}
			Debug.Log("      promena stanja    " +"fullAuto");
		}
		
	}
	
	
	/// <summary>
	/// Unlocks by playing locked_auto forward from its start and setting auto. DoneTrue then marks
	/// done, and zoomLock adds the PromeniPos move. Refused while done is true.
	/// </summary>
	void lockedOff(){
		if(!done){
			anim["locked_auto"].normalizedTime = 0;
			anim["locked_auto"].speed = 1;
			anim.CrossFade("locked_auto");
			
			aud.PlayOneShot(off);
			locked = false;
			auto=true;
			

			StartCoroutine(DoneTrue());
			if(openPanel){
					PanelUp_MG.panelOpen = true;
					GameObject.Find("PanelDown").GetComponent<SpriteRenderer>().enabled = true;
					GameObject.Find("PanelUp").GetComponent<SpriteRenderer>().enabled = false;
				}
			if(zoomLock){StartCoroutine(PromeniPos());}

			Debug.Log(" promena stanja    "+ "1");
		}
		
	}
	
	/// <summary>
	/// Locks by playing the same clip backward from its end, the reverse of lockedOff. Needs done.
	/// </summary>
	void LockedOn(){
		if(done){
			anim["locked_auto"].normalizedTime = 1;
			anim["locked_auto"].speed = -1;
			anim.CrossFade("locked_auto");
			
			aud.PlayOneShot(on);
			locked = true;
			auto=false;
			
			StartCoroutine(DoneFalse());
			if(openPanel){
					PanelUp_MG.panelOpen = false;
					GameObject.Find("PanelDown").GetComponent<SpriteRenderer>().enabled = false;
					GameObject.Find("PanelUp").GetComponent<SpriteRenderer>().enabled = true;
				}

			Debug.Log(" promena stanja    " + "2");
		}
		
	}
	
	/// <summary>
	/// Waits until the frame has rendered, so done and the panel sprites change one frame after the
	/// flags, repeating the panel writes the caller made.
	/// </summary>
	IEnumerator DoneFalse(){
		yield return new WaitForEndOfFrame();
		done = false;
		if(openPanel){
				PanelUp_MG.panelOpen = false;
				GameObject.Find("PanelDown").GetComponent<SpriteRenderer>().enabled = false;
				GameObject.Find("PanelUp").GetComponent<SpriteRenderer>().enabled = true;
			}
	}
	
	/// <summary>
	/// Same end-of-frame delay as DoneFalse, here marking done true and showing PanelDown.
	/// </summary>
	IEnumerator DoneTrue(){
		yield return new WaitForEndOfFrame();
		done = true;
		if(openPanel){
				PanelUp_MG.panelOpen = true;
				GameObject.Find("PanelDown").GetComponent<SpriteRenderer>().enabled = true;
				GameObject.Find("PanelUp").GetComponent<SpriteRenderer>().enabled = false;
			}
	}
	
	}
