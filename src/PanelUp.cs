/*
 * Toggles a panel between its up and down sprites on each click, storing the state in a static
 * flag and playing an on or off clip through the PanelDown object's AudioSource. On enable, that
 * source's pitch follows the time scale, floored at 0.4.
 */
using UnityEngine;

public class PanelUp : MonoBehaviour {
    private AudioSource aud;
    private void OnEnable() {
        StartCoroutine(CheckPitch());
    }
    System.Collections.IEnumerator CheckPitch() {
        // WaitForSeconds runs on scaled time, so this delay lengthens when the time scale is low.
        yield return new WaitForSeconds(0.05f);
        aud = GameObject.Find("PanelDown").GetComponent<AudioSource>();
        aud.pitch = Time.timeScale;
        if (Time.timeScale < 0.4f)
            aud.pitch = 0.4f;
    }
    /// <summary>
    /// Static, so all instances share one open state; Start resets it to closed.
    /// </summary>
    public static bool panelOpen;
    private void Start () {
        aud = GameObject.Find("PanelDown").GetComponent<AudioSource>();
        panelOpen = false;
        GameObject.Find("PanelDown").GetComponent<SpriteRenderer>().enabled = false;
        GameObject.Find("PanelUp").GetComponent<SpriteRenderer>().enabled = true;
    }
    public AudioClip on;
    public AudioClip off;
    public void PanelSnd() {
        aud.PlayOneShot(on);
    }
    private void OnMouseDown() {
        if (!panelOpen) {
            panelOpen = true;
            GameObject.Find("PanelDown").GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("PanelUp").GetComponent<SpriteRenderer>().enabled = false;
            aud.PlayOneShot(on);
        } else {
            panelOpen = false;
            GameObject.Find("PanelDown").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("PanelUp").GetComponent<SpriteRenderer>().enabled = true;
            aud.PlayOneShot(off);
        }
    }
}
