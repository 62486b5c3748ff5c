/*
 * Each click release alternates the MP7 handle between two animations and plays the same cock
 * sound both ways. The flag starts false, so the first click plays mp_handle_closed.
 */
using UnityEngine;

public class mp_handle : MonoBehaviour {
	
	private bool handle_up;
	public AudioClip cock;

	void OnMouseUp(){
		GameObject this_mesh = GameObject.Find ("mp_012_handle");
		Animation anim = this_mesh.GetComponent<Animation>();
		AudioSource sounds = this_mesh.GetComponent<AudioSource>();
		if(handle_up==true) {
			handle_up=false;
			anim.Play("mp_handle_open");
			sounds.PlayOneShot(cock);
						
		}
		else if(handle_up==false){
			handle_up=true;
			anim.Play("mp_handle_closed");
			sounds.PlayOneShot(cock);
						
		}
		
	}

	void Start () {
		handle_up=false;
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	
}
