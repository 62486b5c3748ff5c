/*
 * Handles presses and releases on a clickable part. Presses step a set of static flags, play
 * animations on this object and on the "okidac" object, play sounds and turn guncontrol.metakid
 * back by a fixed step. With singleShot set, successive presses go from half cock to full cock to
 * decock. Without it, every press plays the cock animation. Releases with neither Colt nor
 * singleShot set start a delayed decock.
 */
using UnityEngine;
using System.Collections;

public class backtriger : MonoBehaviour {

	public AudioSource BTrigerAudio;
	public AudioSource BTrigerAudioRel;

	/// <summary>
	/// These static flags are shared by every instance and read elsewhere, and Start clears them.
	/// </summary>
	public static bool prstDole;
	public static bool cock;
	public static bool halfcock;
	public static bool backtrig1;

	public bool Colt;
	public bool singleShot;

	// Use this for initialization
	void Start ()
	{
		prstDole = false;
		backtrig1 = false;
		cock = false;
		halfcock = false;
	}

	void OnMouseDown ()
	{

		prstDole = true;
		chamber3d.spinTap = false;

		if (!singleShot)
		{
			this.GetComponent<Animator>().Play("orozCock");
			if (!lockSC.locktrig)
			{
				// metakid wraps instead of reaching zero: 100 becomes 40, but 60 or below resets
				// to 360.
				if (guncontrol.metakid > 60)
				{
					guncontrol.metakid -= 60;
				}
				else
				{
					guncontrol.metakid = 360;
				}
			}
			GameObject.Find("okidac").GetComponent<Animator>().Play("triggerDoPola");
		}

		else if (singleShot && !halfcock && !cock)      //first cock
		{
			this.GetComponent<Animator>().Play("orozHalfCock");
			halfcock = true;
			BTrigerAudio.pitch = 1.0f;
			BTrigerAudio.Play();
			GameObject.Find("okidac").GetComponent<Animator>().Play("triggerDoPola");
			// A value of 45 becomes 15. At 30 or below, this step resets to 330, while the
			// full-cock step resets to 360.
			if (guncontrol.metakid > 30)
			{
				guncontrol.metakid -= 30;
			}
			else
			{
				guncontrol.metakid = 330;
			}
			Debug.Log("!! halfcock !!");
		}

		else if (singleShot && halfcock && !cock) //fullcock
		{
			this.GetComponent<Animator>().Play("orozCock");
			BTrigerAudioRel.pitch = 1.0f;
			BTrigerAudioRel.Play();
			cock = true;
			halfcock = false;
			backtrig1 = true;
			GameObject.Find("okidac").GetComponent<Animator>().Play("triggerDoKraja");
			if (guncontrol.metakid > 30)
			{
				guncontrol.metakid -= 30;
			}
			else
			{
				guncontrol.metakid = 360;
			}
			Debug.Log("!! full cock !!");
		}
		else if (cock && !halfcock)
		{
			cock = false;
			halfcock = false;
			backtrig1 = false;
			this.GetComponent<Animator>().Play("orozDecock");
			BTrigerAudio.pitch = 1.0f;
			BTrigerAudio.Play();
			GameObject.Find("okidac").GetComponent<Animator>().Play("triggerback");
		}

		if (singleShot == false)
		{
			if (Colt == false)
			{
				GameObject.Find("Indicator").GetComponent<SpriteRenderer>().enabled = true;
			}
		}

		// This runs after the branches above, so it sees their updated flags. Without singleShot,
		// the press sets cock here.
		if (backtrig1 == false && cock == false)
		{

			BTrigerAudio.pitch = 1.0f;
			BTrigerAudio.Play();
			if (singleShot == false)
			{
				cock = true;
			}

		}
		else if (backtrig1 == false && Colt == true && cock == true) //faster cocking
		{
			this.GetComponent<Animator>().Play("orozDecock");
			cock = false;
			BTrigerAudioRel.Play();
			Debug.Log("!! ZVUK 2");
			backtrig1 = false;
			GameObject.Find("okidac").GetComponent<Animator>().Play("triggerOdPola");
		}

	}



	IEnumerator DeCock ()
	{

		// The decock plays 0.06 s after release, and only if cock is still set at that moment.
		yield return new WaitForSeconds(0.06f);

		if (cock == true)
		{
			this.GetComponent<Animator>().Play("orozDecock");
			BTrigerAudioRel.Play();
			backtrig1 = false;
		}

	}

	void OnMouseUp ()
	{
		if (Colt == false)
		{

			if (singleShot == false)
			{
				StartCoroutine("DeCock");
			}

		}

		prstDole = false;

	}
}
