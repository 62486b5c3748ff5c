/*
 * Toggles the rifle's fire selector each time the mouse is released on it and publishes the result
 * through static flags that the trigger and reload scripts read. Switching also forces the reload
 * panel open or closed, setting the same m16_panel_opened flag and swapping the same two sprites
 * that the panel script toggles.
 */
using UnityEngine;


public class m16_lock : MonoBehaviour {
    public static bool m16_locked=true;
	/// <summary>
	/// True only while the mouse button is held on this control; the trigger will not attempt a
	/// shot while it is set.
	/// </summary>
	public static bool pDole;
	public static bool m16_fire;
    public AudioClip Panel_Open_Closed;
    public AudioClip cock;

	void Start () {

        GameObject m16_go = GameObject.Find("m16_016_lock");
        AudioSource sr = m16_go.GetComponent<AudioSource>();
        
       
		m16_locked = true;
		m16_fire = false;
		pDole = false;
        // The pitch stays on the lock's audio source, so every later cock sound plays at 0.85.
        sr.pitch = 0.85f;

    }
	
	void OnMouseDown () 
	{
        pDole = true;


    }

	void OnMouseUp () 
	{
        pDole = false;
        GameObject m16_go = GameObject.Find("m16_016_lock");
        Animation anim = m16_go.GetComponent<Animation>();
        AudioSource sr1 = m16_go.GetComponent<AudioSource>();
        GameObject panelUp_go = GameObject.Find("m16_016_reload_part_panel_up");
        AudioSource sr2 = panelUp_go.GetComponent<AudioSource>();
        
        
        
		// Start sets locked and clears fire, and each branch flips both together, so exactly one
		// is true; if neither were, no branch would run and the selector would stop responding.
		if(m16_locked)
		{
			m16_locked = false;
			m16_fire = true;
            anim.Play("m16_safe-fire");
            sr1.PlayOneShot(cock);
            // Moving off safe forces the panel open, so a shot is possible without a separate
            // panel click; going back to safe closes it again.
            m16_panel_up_down_open_close.m16_panel_opened=true;
            SpriteRenderer m16_sp2 = panelUp_go.GetComponent<SpriteRenderer>();
            m16_sp2.enabled = false;
            GameObject m16_go4 = GameObject.Find("m16_016_reload_part_panel_down");
            SpriteRenderer m16_sp3 = m16_go4.GetComponent<SpriteRenderer>();
            m16_sp3.enabled = true;
            sr2.PlayOneShot(Panel_Open_Closed);
        }
		else if (m16_fire)
		{
			m16_locked = true;
			m16_fire = false;
            anim.Play("m16_fire-safe");
            sr1.PlayOneShot(cock);
            m16_panel_up_down_open_close.m16_panel_opened=false;
            SpriteRenderer m16_sp4 = panelUp_go.GetComponent<SpriteRenderer>();
            m16_sp4.enabled = true;
            GameObject m16_go6 = GameObject.Find("m16_016_reload_part_panel_down");
            SpriteRenderer m16_sp5 = m16_go6.GetComponent<SpriteRenderer>();
            m16_sp5.enabled = false;
            sr2.PlayOneShot(Panel_Open_Closed);
        }
	}
}
