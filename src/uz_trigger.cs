/*
 * Fires the uzi while the cursor is over the trigger and Fire1 is held, at most once every
 * fireRate seconds. Each press plays the pull animation once and clicks if the gun cannot fire. A
 * shot needs the lock off, a chambered round and at least one round. It plays muzzle particles,
 * shared effects, a body sound, recoil on MasterParent and shell effects, then takes one round off
 * uzi_bullets and adds one to P. Release clears the press and shows the BulletSprite if rounds
 * remain.
 */
using UnityEngine;
using System.Collections;

public class uz_trigger : MonoBehaviour
{

    public static bool uz_clicked = false;
    /// <summary>
    /// Holds the Time.time after which the next shot may fire. For example, a shot at 10 s with
    /// fireRate 2.1 blocks further shots until 12.1 s.
    /// </summary>
    private float nextFire;
    private bool opalio_cekaj;
    private bool opalio_single_ne_pucaj_vise;
    public AudioClip GunShot;
    public AudioClip Shells_falls;
    public AudioClip Locked;
    public AudioClip rel_fwd;
    public float fireRate = 2.1f;
    /// <summary>
    /// Static, so it is shared by every uz_trigger instance.
    /// </summary>
    static bool pressed;
    GameObject hg_go;
    Animation bta;

    /// <summary>
    /// Counts shots fired; Start resets it to 0.
    /// </summary>
    public static int P;


    GameObject CauraEff;
    GameObject teloObj;
    AudioSource teloSnd;

    /// <summary>
    /// Runs before Start, which needs teloSnd to set its pitch.
    /// </summary>
    void OnEnable()
    {
        uz_clicked = false;
        hg_go = GameObject.Find("MasterParent");
        bta = hg_go.GetComponent<Animation>();

        teloObj = GameObject.Find("Telo");
        teloSnd = teloObj.GetComponent<AudioSource>();
        CauraEff = GameObject.Find("Caure");

    }

    void Start()
    {
        P = 0;
        teloSnd.pitch = 1.15f;
    }

    void ShellsAnim()
    {
        CauraEff.GetComponent<ParticleSystem>().Emit(1);
    }

    void OnMouseOver()
    {

        GameObject trigger_go = GameObject.Find("uz_005_trigger");
        Animation tr1 = trigger_go.GetComponent<Animation>();
        AudioSource sa2 = trigger_go.GetComponent<AudioSource>();

        // OnMouseOver runs every frame the cursor stays over the collider, so holding Fire1
        // repeats shots at the fireRate spacing.
        if (Input.GetButton("Fire1") && Time.time > nextFire)
        {
            nextFire = Time.time + fireRate;
            // pressed is cleared only in OnMouseUp, so the pull animation and the Locked clicks
            // play once per press, one click however many conditions are unmet.
            if (!pressed)
            {
                pressed = true;
                tr1.Play("uz_trigger_pull_up");
                if (!uz_reload_script.uz_OnceReloaded)
                {
                    sa2.PlayOneShot(Locked);
                }
                else if (uz_lock.uz_locked)
                {
                    sa2.PlayOneShot(Locked);
                }
                else if (!uz_clip_button.uz_clip)
                {
                    sa2.PlayOneShot(Locked);
                }
                else if (uzi_bullets.Bullets_uzi == 0)
                {
                    sa2.PlayOneShot(Locked);
                }
            }

            // Pucaj refuses to fire while locked, so a locked attempt ends with only the click.
            if (uz_lock.uz_fire || uz_lock.uz_locked)
            {
                Pucaj();
            }

        }
    }

    private void Pucaj()
    {
        if (opalio_cekaj)
            return;
        opalio_cekaj = true;

        GameObject trigger_go = GameObject.Find("uz_005_trigger");
        Animation tr1 = trigger_go.GetComponent<Animation>();
        AudioSource sa2 = trigger_go.GetComponent<AudioSource>();
        // Sets the volume for every later one-shot on this source, including the Locked click.
        sa2.volume = 0.6f;

        if (!uz_lock.uz_locked && uz_reload_script.uz_OnceReloaded && uzi_bullets.Bullets_uzi >= 1)
        {
            transform.parent.Find("eff_pucaj").GetComponent<ParticleSystem>().Play();
            // Any exception from the shared effect call is swallowed so the rest of the shot still
            // runs.
            try
            {
                _initScript_globalVar.a_PucajnEfekti();
            }
            catch (System.Exception) { }


            tr1.Play("uz_trigger_pull_up");
            teloSnd.Play();
            StartCoroutine (Shells());

            GameObject sq_go4 = GameObject.Find("uz_005_reloading_panel");
            Animation sq12 = sq_go4.GetComponent<Animation>();
            sq12.Play("uz_reloading_panel_back");
            sq12.Play("uz_reloading_panel_fwd");
            // Hidden for the shot; OnMouseUp shows it again if rounds remain.
            GameObject.Find("BulletSprite").GetComponent<SpriteRenderer>().enabled = false;

            StartCoroutine(WaitAnim());

            P++;

            StartCoroutine("WaitCaure");

            GameObject go2 = GameObject.Find("uzi_gui_bullets");
            uzi_bullets Script2;
            Script2 = go2.GetComponent<uzi_bullets>();
            Script2.dec_bulets_uzi();
        }
        opalio_cekaj = false;
     }

    /// <summary>
    /// Restarts the recoil-back clip from its start at 1.5x, then after 0.1 s switches to
    /// recoil-forward.
    /// </summary>
    IEnumerator WaitAnim()
    {
        bta["uzi_recoil_back"].normalizedTime = 0.0f;
        bta["uzi_recoil_back"].speed = 1.5f;
        bta.Play("uzi_recoil_back");

        yield return new WaitForSeconds(0.1f);
        bta.Play("uzi_recoil_fwd");
    }

    /// <summary>
    /// Emits one shell particle 0.01 s after the shot and plays rel_fwd 0.01 s after that.
    /// </summary>
    IEnumerator WaitCaure()
    {
        yield return new WaitForSeconds(0.01f);
        ShellsAnim();
        yield return new WaitForSeconds(0.01f);
        GameObject trigger_go = GameObject.Find("uz_005_trigger");
        AudioSource sounds = trigger_go.GetComponent<AudioSource>();
        sounds.PlayOneShot(rel_fwd);
    }

    void OnMouseUp()
    {
        // Lets the next press play the pull animation and the click again.
        pressed = false;
        if (uzi_bullets.Bullets_uzi > 0)
        {
            GameObject.Find("BulletSprite").GetComponent<SpriteRenderer>().enabled = true;
        }
        GameObject sq_go = GameObject.Find("uz_005_trigger");
        Animation sq2 = sq_go.GetComponent<Animation>();

        sq2.Play("uz_trigger_pull_off");

        opalio_single_ne_pucaj_vise = false;

        if (uz_lock.uz_fire)
        {
            sq2.Play("uz_trigger_pull_off");
        }
    }


    IEnumerator Shells()
    {
        yield return new WaitForSeconds(0.95f);
        GameObject hs_go = GameObject.Find("uz_005_trigger");
        AudioSource hs = hs_go.GetComponent<AudioSource>();
        hs.PlayOneShot(Shells_falls);
    }
}
