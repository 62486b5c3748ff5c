/*
 * Grenade launcher trigger under the M16. Start resets the statics and spawns the first grenade.
 * Each press over the trigger pulls it once, and it fires only when a grenade is loaded,
 * m16_grenade_reload.m16_grenade_reloaded is false and no recoil is running. WaitAnim fires, plays
 * recoil, then starts Search, which waits until no grenade clone remains and spawns the next
 * grenade.
 */
using UnityEngine;
using System.Collections;

public class m16_grenade_trigger_script : MonoBehaviour
{
    public float fireRate = 0.15f;
    public AudioClip GunShot;
    public AudioClip Locked;
    public GameObject m16_016_grenade;

    private float nextFire;
    private bool opalio_cekaj; //sprecava da se aktivira vise metoda
    private bool pressed;

    public static bool fired;
    public static bool animRun;
    public static int P;

    private GameObject hg_go;
    private Animation bta;

    /// <summary>
    /// MasterParent is looked up on every enable and must exist then, because WaitAnim plays its
    /// recoil clips.
    /// </summary>
    void OnEnable()
    {
        hg_go = GameObject.Find("MasterParent");
        bta = hg_go.GetComponent<Animation>();
    }

    void Start()
    {
        P = 0;
        fired = false;
        animRun = false;
        //prva granata
        NovaGranata();
    }

    void OnMouseOver()
    {
        Animation tr = GetComponent<Animation>();
        AudioSource hs = GetComponent<AudioSource>();

        if (Input.GetButton("Fire1") && Time.time > nextFire)
        {
            nextFire = Time.time + fireRate;
            if (pressed == false)
            {
                pressed = true;
                tr.Play("m16_grenade_trigger_pull_up");

                // bez granate ili sa otvorenim bacacem samo klik
                if (!m16_grenade_script.granade_loaded || m16_grenade_reload.m16_grenade_reloaded || animRun)
                {
                    hs.PlayOneShot(Locked);
                }
                // Pucaj runs even after the locked click, but it repeats the same checks and
                // starts nothing in that case.
                Pucaj();
            }
        }
    }

    void Pucaj()
    {
        if (opalio_cekaj)
            return;

        opalio_cekaj = true;
        if (m16_grenade_script.granade_loaded && !m16_grenade_reload.m16_grenade_reloaded && !animRun)
        {
            StartCoroutine(WaitAnim());
        }
        opalio_cekaj = false;
    }

    IEnumerator WaitAnim()
    {
        animRun = true;
        //pucaj
        m16_grenade_script.granade_loaded = false;
        fired = true;
        P++;
        transform.parent.Find("eff_pucaj").GetComponent<ParticleSystem>().Play();
        // Any exception from the shot hook is dropped, so the recoil still plays and animRun is
        // still cleared.
        try
        {
            _initScript_globalVar.a_PucajnEfekti();
        }
        catch (System.Exception)
        {
        }
        GetComponent<AudioSource>().PlayOneShot(GunShot);

        // Rewinding and setting the speed to 1 make the recoil start from its first frame every
        // time.
        bta["m16_recoil_back"].normalizedTime = 0;
        bta["m16_recoil_back"].speed = 1f;
        bta.Play("m16_recoil_back");
        yield return new WaitForSeconds(0.16f);
        bta.Play("m16_recoil_fwd");
        yield return new WaitForSeconds(0.5f);
        // animRun stays set for 0.66 s of scaled time (0.16 + 0.5), and slow motion stretches
        // that.
        animRun = false;
        StartCoroutine(Search());
    }

    void OnMouseUp()
    {
        pressed = false;
        GetComponent<Animation>().Play("m16_grenade_trigger_pull_off");
    }

    IEnumerator Search()
    {
        // caura ostaje u bacacu dok je m16_grenade_reload ne izbaci (UnistiME na kraju shell_out), onda nova granata
        while (GameObject.Find("m16_016_grenade(Clone)") != null)
        {
            // Any object with the clone name blocks a new spawn; the check repeats every 0.5 s.
            yield return new WaitForSeconds(0.5f);
        }
        NovaGranata();
    }

    void NovaGranata()
    {
        // The grenade spawns at the source object's position, moves under the trigger's parent,
        // and has its scale forced back to 1.
        GameObject go = Instantiate(m16_016_grenade, m16_016_grenade.transform.position, Quaternion.identity) as GameObject;
        go.transform.parent = transform.parent;
        go.transform.localScale = new Vector3(1, 1, 1);
        go.GetComponent<Animation>().Play("GranSpawn");
    }
}
