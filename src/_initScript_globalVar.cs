using UnityEngine;

/// <summary>
/// Global shot hook on the _init object: every gun's trigger calls a_PucajnEfekti on each shot.
/// </summary>
public class _initScript_globalVar : MonoBehaviour
{
    public static void a_PucajnEfekti()
    {
        // In a level, the shot hits the target under the aim.
        if (LevelManagerScript.Instance != null)
        {
            Collider2D pogodak = Physics2D.OverlapPoint(LevelManagerScript.Instance.aimPos.position);
            if (pogodak != null)
                pogodak.SendMessage("ReduceHP");
        }
    }
}
