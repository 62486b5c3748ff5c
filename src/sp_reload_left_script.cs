/*
 * Moves the left reload part back on press and forward on release by playing the two named
 * animations on sp_010_reload_part_left.
 */
using UnityEngine;

public class sp_reload_left_script : MonoBehaviour {



	public static bool sp_reloaded_l = false;
	public AudioClip Locked;

	void OnMouseDown ()
	{
		var left_go = GameObject.Find ("sp_010_reload_part_left");
		var anim = left_go.GetComponent<Animation> ();



		anim.Play ("sp_reload_part_left_back");
	}

	void OnMouseUp ()
	{
		var left_go = GameObject.Find ("sp_010_reload_part_left");
		var an = left_go.GetComponent<Animation> ();



		an.Play ("sp_reload_part_left_fwd");

	}


	// Use this for initialization
	void Start ()
	{

	}

	
	// Update is called once per frame
	void Update ()
	{


	}



}
