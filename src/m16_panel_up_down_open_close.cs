/*
 * Toggles the reload panel between open and closed on each mouse release, showing the matching up
 * or down sprite and playing one click. The static m16_panel_opened flag is read by the reload and
 * trigger scripts before ejecting or firing.
 */
using UnityEngine;

public class m16_panel_up_down_open_close : MonoBehaviour {
	public static bool m16_panel_opened = false;
	public static bool pDole;
    public AudioClip Panel_Open_Closed;

    void Start () {
		m16_panel_opened = false;
		pDole = false;
		}

	void OnMouseDown () {
		pDole = true;
		}

	void OnMouseUp () {
		pDole = false;
        GameObject m16_go = GameObject.Find("m16_016_reload_part_panel_up");
        AudioSource sr = m16_go.GetComponent<AudioSource>();
        // Set on every release because the lock script plays its panel click through this same
        // audio source and inherits whatever pitch was last left on it.
        sr.pitch = 1.15f;

		if(m16_panel_opened == false)
        {
			m16_panel_opened = true;
            SpriteRenderer m16_sp = m16_go.GetComponent<SpriteRenderer>();
            m16_sp.enabled = false;
            GameObject m16_go2 = GameObject.Find("m16_016_reload_part_panel_down");
            SpriteRenderer m16_sp1 = m16_go2.GetComponent<SpriteRenderer>();
            m16_sp1.enabled = true;
            sr.PlayOneShot(Panel_Open_Closed);
        }
		else if(m16_panel_opened == true)
		{
			m16_panel_opened = false;
            SpriteRenderer m16_sp2 = m16_go.GetComponent<SpriteRenderer>();
            m16_sp2.enabled = true;
            GameObject m16_go4 = GameObject.Find("m16_016_reload_part_panel_down");
            SpriteRenderer m16_sp3 = m16_go4.GetComponent<SpriteRenderer>();
            m16_sp3.enabled = false;
            sr.PlayOneShot(Panel_Open_Closed);
        }

		}
	}
