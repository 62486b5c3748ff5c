using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The script on the _init object: the settings the guns read, the build decoration flag,
/// slow motion, the way back to the menu and the interstitial ad between magazines.
/// </summary>
public class main_init : MonoBehaviour
{
    public static bool _unlimitAmmo;
    public static bool animRun;
    public static bool buildPressed;
    public static bool ShowTipsOnStart;
    // 2 slow motion, 3 mirror, 10 split view
    public static bool[] checkKontrole_b = new bool[11];
    public float slowMotionScale = 0.4f;
    public string menuScene = "MainMenu";
    // the scene's weapon: the object whose script has buildOnOff (trigerscript, triggerFlint, bombPin, bz_trigger)
    public GameObject oruzje;

    public static void SarzerReklama()
    {
        if (!Application.isEditor)
        {
            using (AndroidJavaClass nekaKlasa = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject objectKlase = nekaKlasa.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                objectKlase.Call("ShowInterstitial", "");
            }
        }
    }

    void Awake()
    {
        slowdown();
    }

    public void slowdown()
    {
        Time.timeScale = checkKontrole_b[2] ? slowMotionScale : 1f;
    }

    public void btn_menu_back()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene(menuScene);
    }

    // The settings Toggles: each sends its index.
    public void checkKontrole(int i)
    {
        checkKontrole_b[i] = !checkKontrole_b[i];
        slowdown();
    }

    public void unlimitAmmo()
    {
        _unlimitAmmo = !_unlimitAmmo;
    }

    // The build_btn Toggle.
    public void build_btn()
    {
        if (animRun) return;
        buildPressed = !buildPressed;
        oruzje.SendMessage("buildOnOff");
    }
}
