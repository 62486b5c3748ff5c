using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The ShowTips Toggle: whether the loading hints are shown.
/// </summary>
public class showTips : MonoBehaviour
{
    public static bool tipsOn;

    public void ProveriTips()
    {
        tipsOn = GetComponent<Toggle>().isOn;
    }
}
