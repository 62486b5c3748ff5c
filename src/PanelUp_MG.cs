/*
 * Opens and closes a sliding panel by swipe, with sounds and a short shake. OnMouseDown records
 * where the press started. OnMouseUp normalizes the swipe: a right or upward swipe opens the panel
 * and a left or downward swipe closes it. When OnClick is set, OnMouseDown calls LockState, which
 * toggles the panel instead. Each close runs ClosePanel, which enables shakeRotate on
 * MasterParent, drives its static rotate values briefly and then disables it.
 */
using UnityEngine;
using System.Collections;

public class PanelUp_MG : MonoBehaviour {

private Vector2 firstPressPos;	
private Vector2 secondPressPos;
private Vector2 currentSwipe;
private Quaternion originalLocalRotation;
private bool OnClick;
/// <summary>
/// Static, so every instance shares this value. Start resets it to closed.
/// </summary>
public static bool panelOpen;
private AudioSource aud;
public AudioClip on;
public AudioClip on2;
public AudioClip off;
private AudioSource buttAud;


/// <summary>
/// Stored as a MonoBehaviour so the coroutines can switch the shake on only while they run.
/// </summary>
private MonoBehaviour scripta ;

	
	// Use this for initialization
	void Start () {

	scripta = GameObject.Find("MasterParent").GetComponent<shakeRotate>();
	aud = GameObject.Find("PanelDown").GetComponent<AudioSource>();
	aud.pitch = 1.3f;
	
	OnClick = false;
	panelOpen = false;
	GetComponent<Animation>().Play("panelClosed");
	
	aud.PlayOneShot(on);
	StartCoroutine(ClosePanel());
		
	// ClosePanel first uses buttAud after its 0.55 s wait, so assigning it after StartCoroutine is
	// still in time.
	buttAud = GetComponent<AudioSource>();
		
	}
	
	void OnMouseDown()
	{
	
		if (OnClick){LockState();}
		else
		{firstPressPos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);}

	}
	
				
				IEnumerator ClosePanel() 
				{
						
					scripta.enabled = true;		
					yield return new WaitForSeconds(0.55f);
						
					buttAud.pitch=0.8f;
					
					buttAud.PlayOneShot(on2);
					yield return new WaitForSeconds(0.05f);
					// The shake tilts with rotate 1 and rotateFloat 0.05 for 0.12 s, then returns
					// to 0 and 0.04.
					shakeRotate.rotate = 1;
					shakeRotate.rotateFloat = 0.05f;
					
					yield return new WaitForSeconds(0.12f);
					shakeRotate.rotateFloat = 0.04f;
					shakeRotate.rotate = 0;
					
					yield return new WaitForSeconds(0.35f);
					
					scripta.enabled = false;
				}
					/// <summary>
					/// Does the same as ClosePanel with rotate -1 for 0.08 s and no sound.
					/// </summary>
					IEnumerator Shake() 
				{
					
					scripta.enabled = true;			
					yield return new WaitForSeconds(0.4f);
		
										
					shakeRotate.rotate = -1;
					shakeRotate.rotateFloat = 0.05f;
					
					yield return new WaitForSeconds(0.08f);
					shakeRotate.rotateFloat = 0.04f;
					shakeRotate.rotate = 0;
					
					yield return new WaitForSeconds(0.35f);
					
					scripta.enabled = false;
				}
	
	//-------------------------------------------------------------	
	
	void OnMouseUp()
	{
		if (!OnClick)
		{
		
		secondPressPos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
		
		//create vector from the two points
		
		currentSwipe = new Vector2 (secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
		
		//normalize the 2d vector
		
		currentSwipe.Normalize();
		
		
			// A drag of (100, 30) normalizes to about (0.96, 0.29), which passes only this
			// right-swipe test. A tap with no movement normalizes to zero and passes no test.
			if (currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
			{
			if (!panelOpen)
				{
					GetComponent<Animation>().Play("panelOpen");
					buttAud.pitch=0.96f;
					panelOpen=true;
					
					// With max_bullets 50, opening the panel calls SarzerReklama once
					// gatlingtrigger.P reaches 200 and then resets P to 0.
					if (gatlingtrigger.P >= bulletsNo_MG.max_bullets*4)
					{
						main_init.SarzerReklama();
				Debug.Log("SarzerReklama Pozvana swipe right  panelOpen ");
				
					gatlingtrigger.P = 0;
					}
				}
			else 
			{buttAud.pitch=1.8f;}
			}
			
			if(currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
			{
			if (panelOpen)
				{
					GetComponent<Animation>().Play("panelClosed");
					buttAud.pitch=1.1f;
					panelOpen=false;
					StartCoroutine(ClosePanel());
					
				}
			else 
			{buttAud.pitch=1.8f;}
			
			}
			
			if(currentSwipe.y < 0 && currentSwipe.x > -0.87f && currentSwipe.x < 0.87f)
			{
			if (panelOpen)
				{
					GetComponent<Animation>().Play("panelClosed");
					buttAud.pitch=1.1f;
					panelOpen=false;
					StartCoroutine(ClosePanel());
				}
				else 
			{buttAud.pitch=1.8f;}
				
			}
			
			// A 45-degree swipe (0.71, 0.71) passes only this upward test. A direction about 30
			// degrees from the x axis can pass both the right and the up test, and the second test
			// then finds the panel already open.
			if(currentSwipe.y > 0 && currentSwipe.x > -0.87f && currentSwipe.x < 0.87f)
			{
				if (!panelOpen)
				{
					GetComponent<Animation>().Play("panelOpen");
					buttAud.pitch=0.96f;
					panelOpen=true;
					if (gatlingtrigger.P >= bulletsNo_MG.max_bullets*4)
					{
						main_init.SarzerReklama();
				Debug.Log("SarzerReklama Pozvana swipe upwards  panelOpen ");
				
					gatlingtrigger.P = 0;
					}
				}
			else 
			{buttAud.pitch=1.8f;}
			
			}
			// The sound plays at whatever pitch the matching branch set, or at the previous pitch
			// if no branch matched.
			buttAud.Play();
		}
		
		OnClick = false;
		
	}
	
	/// <summary>
	/// Toggles the panel and leaves OnClick set, and the next OnMouseUp clears it.
	/// </summary>
	void LockState()
	{
	OnClick = true;
	if (!panelOpen)
					{
					panelOpen=true;
					Debug.Log("panelOpen");
					GetComponent<Animation>().Play("panelOpen");
					if (gatlingtrigger.P >= bulletsNo_MG.max_bullets*4)
					{
						main_init.SarzerReklama();
				Debug.Log("SarzerReklama Pozvana OnClick  panelOpen ");
				
					gatlingtrigger.P = 0;
					}
					buttAud.pitch=0.96f;
					
					}
					else
					{
					panelOpen=false;
					GetComponent<Animation>().Play("panelClosed");
					Debug.Log("panelClosed");
					StartCoroutine(ClosePanel());
					buttAud.pitch=1.1f;
					}
	buttAud.Play();
	}
	
	
}
