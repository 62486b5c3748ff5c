/*
 * Drives the charging handle: pressing pulls it back and releasing lets it forward. m16_reloaded
 * records that the handle is back, so the forward step only runs after a back step. A full cycle
 * with a clip in and at least one round counted sets m16_OnceReloaded, the chambered flag the
 * trigger requires. Pulling back again while chambered with the panel open ejects a round: a
 * particle from the Meci object, a delayed falling sound, and a dec_bulets_m call on the
 * m16_gui_bullets component.
 */
using UnityEngine;
using System.Collections;

public class m16_reload_script : MonoBehaviour {
	public static bool  m16_reloaded = false;
    public AudioClip Gun_Reload_Back;
    public AudioClip Gun_Reload_Fwd;
    public AudioClip Bullet_Fall;
    /// <summary>
    /// Written only in OnMouseUp; Start does not reset it, so it keeps its value when this
    /// component starts again.
    /// </summary>
    public static bool m16_OnceReloaded = false;
    GameObject MetakEff;

	void Start () {
		m16_reloaded = false;
        MetakEff=GameObject.Find("Meci");
		}


	void OnMouseDown () {
        shakeRotate.rotateFloat = 0.110f;
        shakeRotate.rotate = 1.7f;
        GameObject m16_go = GameObject.Find("m16_016_reload_part_button");
        Animation anim = m16_go.GetComponent<Animation>();
        AudioSource sr = m16_go.GetComponent<AudioSource>();
        GameObject m16_go2 = GameObject.Find("m16_016_reload_part");
        Animation anim1 = m16_go2.GetComponent<Animation>();


        if (m16_reloaded==false)
		{
			  anim.Play  ("m16_reload_pipe_back");

			  // Rewinding to the start at normal speed makes the panel clip replay from its first
			  // frame, even if an earlier pull is still playing.
			  anim1["m16_reload_panel_back"].normalizedTime = 0;
              anim1["m16_reload_panel_back"].speed = 1;
              anim1.Play ("m16_reload_panel_back");

              sr.PlayOneShot(Gun_Reload_Back);
              m16_reloaded=true;
            if (m16_OnceReloaded == true && m16_panel_up_down_open_close.m16_panel_opened == true && m16_bullets.Bullets_M16>=1)
            {
                
                // Started by name, so it runs this class's WaitCaure; it runs up to its first wait
                // now, and its sprite updates come after dec_bulets_m below has been called.
                StartCoroutine("WaitCaure");
                // Example: with Bullets_M16 at 1 the ejected round was the last, so the sprite is
                // hidden; at 5 it stays shown for the next round.
                if (m16_bullets.Bullets_M16 <= 1)
                {
                    BulletOff();
                }
                else
                {
                    BulletOn();
                }
                
                StartCoroutine(Bullet_Falls());
                GameObject m16_go3 = GameObject.Find("m16_gui_bullets");
                m16_bullets bullets = m16_go3.GetComponent<m16_bullets>();
                bullets.dec_bulets_m();
            }

        }
		}
	void OnMouseUp () 
	{

        shakeRotate.rotateFloat = 0.160f;
        shakeRotate.rotate = 0f;
        GameObject m16_go = GameObject.Find("m16_016_reload_part_button");
        Animation anim = m16_go.GetComponent<Animation>();
        AudioSource sr = m16_go.GetComponent<AudioSource>();
        GameObject m16_go2 = GameObject.Find("m16_016_reload_part");
        Animation anim1 = m16_go2.GetComponent<Animation>();
       
        if (m16_reloaded==true)
		{
			anim.Play  ("m16_reload_pipe_fwd");

			anim1["m16_reload_panel_fwd"].normalizedTime = 0;
            anim1["m16_reload_panel_fwd"].speed = 1;
            anim1.Play ("m16_reload_panel_fwd");
            if (m16_bullets.Bullets_M16<1)
            {
                BulletOff();
            }
            else
            {
                BulletOn();
            }

            sr.PlayOneShot(Gun_Reload_Fwd);			
            m16_reloaded=false;
            // Chambering needs a clip and a counted round; cycling the handle without a clip
            // leaves the flag as it was.
            if (m16_clip_script.m16_clip == true && m16_bullets.Bullets_M16>=1  )
            {
                m16_reloaded = false;
                m16_OnceReloaded = true;
            }

        }

        
		}
	void BulletOn()
	{
        GameObject BulletState = GameObject.Find("BulletSprite");
        SpriteRenderer bulletRenderer = BulletState.GetComponent<SpriteRenderer>();
        bulletRenderer.enabled = true;
		}
    void BulletOff()
    {
        GameObject BulletState = GameObject.Find("BulletSprite");
        SpriteRenderer bulletRenderer = BulletState.GetComponent<SpriteRenderer>();
        bulletRenderer.enabled=false;
		}

    void MetakAnim()
    {
        MetakEff.GetComponent<ParticleSystem>().Emit(1);
    }

    IEnumerator WaitCaure()
    {
        yield return new WaitForSeconds(0.01f);
        BulletOff();
        MetakAnim();
        yield return new WaitForSeconds(0.1f);
        
        // The bullet sprite reappears only when the weapon is chambered and a round is still
        // counted.
        if (m16_OnceReloaded == true)
            {
                if (m16_bullets.Bullets_M16 < 1)
                {
                    BulletOff();
                }
                else
                {
                    BulletOn();
                }
                
            }
        
    }
    IEnumerator Bullet_Falls()
    {
        yield return new WaitForSeconds(1);
        GameObject m16_go1 = GameObject.Find("m16_016_reload_part_button");
        AudioSource sr1 = m16_go1.GetComponent<AudioSource>();
        sr1.PlayOneShot(Bullet_Fall);

        

    }
}
