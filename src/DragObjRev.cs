using UnityEngine;

/// <summary>
/// The single-action revolver's round at the loading gate (metakdummy).
/// </summary>
public class DragObjRev : MonoBehaviour
{
    public static bool Popunjeno;
    public static bool prstDole;
    public static bool animRun;

    void IdleAnimMetak()
    {
        GetComponent<Animation>().Play("metakIdle");
    }
}
