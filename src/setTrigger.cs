using UnityEngine;

/// <summary>
/// The musket's set trigger: pressed first, it sets the trigger so that it fires.
/// </summary>
public class setTrigger : MonoBehaviour
{
    public static bool isSet;
    public static bool prstDole;
    public AudioClip setSnd;

    void Awake()
    {
        prstDole = false;
        isSet = false;
    }

    void OnMouseDown()
    {
        prstDole = true;
        if (!isSet)
        {
            GetComponent<Animator>().Play("setTriggerOn");
            GetComponent<AudioSource>().PlayOneShot(setSnd);
            isSet = true;
        }
    }

    void OnMouseUp()
    {
        prstDole = false;
    }
}
