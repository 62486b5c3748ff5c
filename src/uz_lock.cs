/*
 * Toggles the uzi between locked and fire on each mouse release, using the static uz_locked and
 * uz_fire flags that the trigger reads. The same sound plays in both directions.
 */
using UnityEngine;

public class uz_lock : MonoBehaviour
{
    public static bool uz_locked = true;
    public static bool uz_fire;
    public AudioClip locked;

    void Start()
    {
        uz_locked = true;
    }

    private void OnMouseUp()
    {
        GameObject sq_go = GameObject.Find("uz_005_lock");
        Animation sq3 = sq_go.GetComponent<Animation>();
        AudioSource sa3 = sq_go.GetComponent<AudioSource>();

        if (uz_locked)
        {
            uz_locked = false;
            uz_fire = true;
            sq3.Play("uz_unlocked");
            sa3.PlayOneShot(locked);
        }
        else if (!uz_locked)
        {
            // Locking again requires uz_fire; if both flags are false, the click does nothing.
            if (uz_fire)
            {
                uz_fire = false;
                uz_locked = true;
                sq3.Play("uz_locked");
                sa3.PlayOneShot(locked);
            }
        }
    }
}
