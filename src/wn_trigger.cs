/*
 * Fires the Winchester while the pointer is held over the trigger. A shot needs the lever forward,
 * a chambered round, no earlier shot still uncleared by the lever, and at least one counted round.
 * A shot plays the muzzle effect, recoil and sound, clears wn_reload_part.wn_OnceReloaded, sets
 * wn_clicked and decrements winchester_bullets. The lever must therefore be cycled before the next
 * shot. The script also spawns the loose bullet prefab at a screen-dependent offset from
 * MasterParent_drag and spawns it again whenever no clone exists. P counts shots for the reload
 * script.
 */
using UnityEngine;
using System.Collections;


public class wn_trigger : MonoBehaviour
{
    public static bool wn_clicked = false;
    public static bool shooted;
    public Transform Winchester;
    public GameObject wn_015_bullet;
    public AudioClip GunShot;
    public AudioClip Locked;

    private float nextFire;
    public float fireRate = 0.15f;
    /// <summary>
    /// This flag is static and cleared only in OnMouseUp, so the Locked click plays once per press
    /// and not on every fire-rate tick.
    /// </summary>
    private static bool pressed;
    bool opalio_cekaj;
    bool opalio_single_ne_pucaj_vise;

    GameObject hg_go;
    Animation bta;
    public static int P;

    void OnEnable()
    {
        wn_clicked = false;
        shooted = false;
        opalio_cekaj = false;
        hg_go = GameObject.Find("MasterParent");
        bta = hg_go.GetComponent<Animation>();
    }


    void Start()
    {

        P = 0;
        Vector3 dragPos = GameObject.Find("MasterParent_drag").transform.position;
        // An aspect below 1.5, such as 4:3 at 1.33, uses the closer offset (-0.94, -0.6); wider
        // screens such as 16:9 at 1.78 use (-1.68, -1.07).
        if (Camera.main.aspect < 1.5)
        {
            GameObject o = (GameObject)Instantiate(wn_015_bullet, new Vector3(-0.94f + dragPos.x, -0.6f + dragPos.y, 0), Quaternion.identity);
            o.transform.parent = GameObject.Find("Winchester").transform;
            // Local scale is set to 1 after parenting, so the bullet takes on the Winchester's own
            // scale.
            o.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            GameObject o = (GameObject)Instantiate(wn_015_bullet, new Vector3(-1.68f + dragPos.x, -1.07f + dragPos.y, 0), Quaternion.identity);
            o.transform.parent = GameObject.Find("Winchester").transform;
            o.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    void OnMouseOver()
    {

        GameObject trigger_go = GameObject.Find("wn_015_trigger");
        Animation anim = trigger_go.GetComponent<Animation>();
        AudioSource audiosource = trigger_go.GetComponent<AudioSource>();

        // With fireRate 0.15, holding Fire1 retries at most every 0.15 s; for example, a tick at
        // Time.time 2.0 sets nextFire to 2.15.
        if (Input.GetButton("Fire1") && Time.time > nextFire)
        {
            nextFire = Time.time + fireRate;

            if (!pressed)
            {
                pressed = true;
                // Locked plays in three cases: no round is chambered, the previous shot has not
                // been cleared by the lever, or the count is empty.
                if (!wn_reload_part.wn_OnceReloaded)
                {
                    anim.Play("wn_trigger_pull_up");
                    audiosource.PlayOneShot(Locked);
                }
                else if (wn_clicked)
                {
                    anim.Play("wn_trigger_pull_up");
                    audiosource.PlayOneShot(Locked);
                }
                else if (winchester_bullets.Bullets_Win == 0)
                {
                    anim.Play("wn_trigger_pull_up");
                    audiosource.PlayOneShot(Locked);
                }
            }
            // Pucaj runs on every tick, even after a Locked click; its own conditions decide
            // whether a shot happens.
            Pucaj();
        }
    }

    void Pucaj()
    {
        if (opalio_cekaj)
            return;
        opalio_cekaj = true;
        GameObject trigger_go = GameObject.Find("wn_015_trigger");
        Animation anim = trigger_go.GetComponent<Animation>();
        AudioSource audiosource = trigger_go.GetComponent<AudioSource>();

        GameObject bt_go = GameObject.Find("wn_015_back_trigger");
        Animation bt_an = bt_go.GetComponent<Animation>();

        // wn_clicked stays true until the lever is pushed forward, so holding the button gives at
        // most one shot.
        if ((!wn_reload_part.reload_part_back) && (!wn_clicked) && (wn_reload_part.wn_OnceReloaded) && winchester_bullets.Bullets_Win >= 1)
        {
            ParticleSystem pr = transform.parent.Find("eff_pucaj").GetComponent<ParticleSystem>();
            // Any exception from the global effects call is caught and ignored, so the rest of the
            // shot still runs.
            pr.Play(); try { _initScript_globalVar.a_PucajnEfekti(); } catch (System.Exception e) { }


            wn_clicked = true;
            P++;

            // Firing the last counted round hides the chamber sprite before the count reaches 0.
            if (winchester_bullets.Bullets_Win == 1)
            {
                SpriteRenderer bullet;
                bullet = GameObject.Find("BulletSprite").GetComponent<SpriteRenderer>();
                bullet.enabled = false;
            }

            wn_reload_part.wn_OnceReloaded = false;
            anim.Play("wn_trigger_pull_up");
            audiosource.PlayOneShot(GunShot);
            StartCoroutine(WaitAnim());

            GameObject gui_go = GameObject.Find("winch_gui_bullets");
            winchester_bullets winchester = gui_go.GetComponent<winchester_bullets>();
            winchester.dec_bulets_win();


        }
        opalio_cekaj = false;

    }

    void OnMouseUp()
    {
        pressed = false;
        GameObject trigger_go = GameObject.Find("wn_015_trigger");
        Animation anim = trigger_go.GetComponent<Animation>();
        anim.Play("wn_trigger_pull_off");

        if (wn_reload_part.wn_OnceReloaded)
        {

            anim.Play("wn_trigger_pull_off");
            // Releasing with a round chambered sets shooted and clears wn_reloaded, which the
            // lever reads on its next pull back.
            shooted = true;
            wn_reload_part.wn_reloaded = false;
        }
    }

    IEnumerator WaitAnim()
    {

        // The recoil clip plays forward fast (speed 5.9) from its start. After 0.08 s it plays
        // from its end in reverse at speed -2, so the gun returns more slowly than it kicked.
        bta["wn_recoil_back"].normalizedTime = 0f;
        bta["wn_recoil_back"].speed = 5.9f;
        bta.Play("wn_recoil_back");
        yield return new WaitForSeconds(0.08f);
        bta["wn_recoil_back"].normalizedTime = 1.0f;
        bta["wn_recoil_back"].speed = -2f;
        bta.Play("wn_recoil_back");

    }

    void Update()
    {
        // A new Search starts every frame, and each one checks 1.4 s later, so a missing bullet
        // clone is replaced about 1.4 s after it disappears.
        StartCoroutine(Search());
    }

    IEnumerator Search()
    {
        yield return new WaitForSeconds(1.4f);
        GameObject bullet_go = GameObject.Find("wn_015_bullet(Clone)");
        if (bullet_go == null)
        {
            Vector3 dragPos = GameObject.Find("MasterParent_drag").transform.position;
            if (Camera.main.aspect < 1.5)
            {
                GameObject o = (GameObject)Instantiate(wn_015_bullet, new Vector3(-0.94f + dragPos.x, -0.6f + dragPos.y, 0), Quaternion.identity);
                o.transform.parent = GameObject.Find("Winchester").transform;
                o.transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                GameObject o = (GameObject)Instantiate(wn_015_bullet, new Vector3(-1.68f + dragPos.x, -1.07f + dragPos.y, 0), Quaternion.identity);
                o.transform.parent = GameObject.Find("Winchester").transform;
                o.transform.localScale = new Vector3(1, 1, 1);
            }

        }
    }
}
