using UnityEngine;

/// <summary>
/// Global shot hook on the _init object: every gun's trigger calls a_PucajnEfekti on each shot.
/// </summary>
public class _initScript_globalVar : MonoBehaviour
{
    public static void a_PucajnEfekti()
    {
    }
}
