/*
 * Holds game-wide static state: the selected game mode, the scene to load next, loading flags and
 * three level tables. ParseXML fills the pistol, rifle and sniper tables once from an XML string
 * stored in PlayerPrefs under "levelsxml", and later calls skip the work. A reward-video flag and
 * native calls parallel those in FreeOffersScript; the status callback also copies the flag into
 * LevelManagerScript.Instance, and the watched-video callback shows that manager's
 * afterRewardVideo object. Awake keeps the object across scene loads unless FirstLoading is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Xml;


public class GameModeSelection : MonoBehaviour
{
    /// <summary>
    /// Separate from FreeOffersScript.imaRewardVideo.
    /// </summary>
    public static bool imaRewardVideo;
    public AudioClip aclip;
    public static int GameMode;
    public static int sceneToLoadNext = 2;
    public static bool PassSelection;
    public static bool FirstLoading;
    public static bool imagesLoaded;
	public static int trackLevelAttempts;
	public static int trackButtonClicks;

    public static AudioClip nextButtonAudio;
    static AudioSource asrc;
    [HideInInspector]
    public static Sprite[] backgrounds;
    public static bool errorWhileDownloading;
    public static bool deleteResources;

    public static PrecisionLevel[] pistolLevels;
    public static PrecisionLevel[] rifleLevels;
    public static PrecisionLevel[] sniperLevels;

    public static bool xmlParsed;

    /// <summary>
    /// Runs again for every new instance, and each run resets the static mode to 5 and
    /// PassSelection to false.
    /// </summary>
    public void Awake()
    {
        nextButtonAudio = aclip;
        if (!FirstLoading)
            DontDestroyOnLoad(gameObject);

        GameMode = 5;
        PassSelection = false;
    }

    public void SetGameMode(int _GameMode)
    {
        GameMode = _GameMode;
    }

    /// <summary>
    /// Needs an AudioSource on this object. The clip comes from the static set in Awake, so the
    /// clip of the most recently awakened instance plays.
    /// </summary>
    public void PlayBackAudio()
    {
        GetComponent<AudioSource>().clip = nextButtonAudio;
        GetComponent<AudioSource>().Play();
    }


    public static void ParseXML()
    {
        if (!xmlParsed)
        {
            Debug.Log("PARSING XML");
            XmlDocument doc = new XmlDocument();
            // With no resolver, external entities and DTDs referenced by the XML are not fetched.
            doc.XmlResolver = null;
            doc.LoadXml(PlayerPrefs.GetString("levelsxml"));

            // Child nodes are read by position. Indexes 1 to 5 hold target distance, ammo,
            // required score, timer flag and time, and index 0 is skipped, so each level element
            // needs at least six child nodes.
            XmlNodeList pistolNodes = doc.GetElementsByTagName("pistolLevel");
            XmlNodeList rifleNodes = doc.GetElementsByTagName("rifleLevel");
            XmlNodeList sniperNodes = doc.GetElementsByTagName("sniperLevel");


            // The sizes are fixed, so the stored XML must provide at least 50 pistolLevel, 50
            // rifleLevel and 30 sniperLevel elements; any extra elements are ignored.
            pistolLevels = new PrecisionLevel[50];
            rifleLevels = new PrecisionLevel[50];
            sniperLevels = new PrecisionLevel[30];



            // One loop fills both the pistol and rifle tables because both hold 50 levels. The
            // breath multiplier is always 1 and is not read from the XML.
            for (int i = 0; i < pistolLevels.Length; i++)
            {
                pistolLevels[i].targetDistance = int.Parse(pistolNodes[i].ChildNodes.Item(1).InnerText);
                pistolLevels[i].numberOfAmmo = int.Parse(pistolNodes[i].ChildNodes.Item(2).InnerText);
                pistolLevels[i].reqScore = int.Parse(pistolNodes[i].ChildNodes.Item(3).InnerText);
                // Convert.ToBoolean accepts "true" or "false" in any letter case, and any other
                // text throws FormatException.
                pistolLevels[i].useTimer = System.Convert.ToBoolean(pistolNodes[i].ChildNodes.Item(4).InnerText);
                pistolLevels[i].time = int.Parse(pistolNodes[i].ChildNodes.Item(5).InnerText);
                pistolLevels[i].breathMultiplier = 1;


                rifleLevels[i].targetDistance = int.Parse(rifleNodes[i].ChildNodes.Item(1).InnerText);
                rifleLevels[i].numberOfAmmo = int.Parse(rifleNodes[i].ChildNodes.Item(2).InnerText);
                rifleLevels[i].reqScore = int.Parse(rifleNodes[i].ChildNodes.Item(3).InnerText);
                rifleLevels[i].useTimer = System.Convert.ToBoolean(rifleNodes[i].ChildNodes.Item(4).InnerText);
                rifleLevels[i].time = int.Parse(rifleNodes[i].ChildNodes.Item(5).InnerText);
                rifleLevels[i].breathMultiplier = 1;

            }
            for (int i = 0; i < sniperLevels.Length; i++)
            {
                sniperLevels[i].targetDistance = int.Parse(sniperNodes[i].ChildNodes.Item(1).InnerText);
                sniperLevels[i].numberOfAmmo = int.Parse(sniperNodes[i].ChildNodes.Item(2).InnerText);
                sniperLevels[i].reqScore = int.Parse(sniperNodes[i].ChildNodes.Item(3).InnerText);
                sniperLevels[i].useTimer = System.Convert.ToBoolean(sniperNodes[i].ChildNodes.Item(4).InnerText);
                sniperLevels[i].time = int.Parse(sniperNodes[i].ChildNodes.Item(5).InnerText);
                sniperLevels[i].breathMultiplier = 1;

            }
        }
        // Set only after the parse completes, so a parse that throws leaves the flag false and the
        // next call parses again.
        xmlParsed = true;
    }

    #region reward videos
    public static bool DaLiImaVideo()
    {
        Debug.Log("DaLiImaVideo");
        if (!Application.isEditor)
        {
            using (AndroidJavaClass nekaKlasa = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject objectKlase = nekaKlasa.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                objectKlase.Call("ImaLiVideoReward", "");
            }
        }
        // Returns the cached flag, which only IzAS_statusRewardVideo changes.
        return imaRewardVideo;
    }

    public static void PrikaziRewardVideo()
    {
        if (!Application.isEditor)
        {
            using (AndroidJavaClass nekaKlasa = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject objectKlase = nekaKlasa.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                objectKlase.Call("ShowRewardVide0", "");
            }
        }
    }

    public void IzAS_statusRewardVideo(string ima)
    {

        Debug.Log("IZ_AS_DaLiImaVideo");
        // Besides setting the local flag, the status is copied to
        // LevelManagerScript.Instance.hasRewardVideo, so the level manager instance must exist
        // when this runs.
        if (ima.Equals("ima"))
        {
            Debug.Log("Udje li u IZ_AS_DaLiImaVideo then grana");
            imaRewardVideo = true;
            LevelManagerScript.Instance.hasRewardVideo = true;
            Debug.Log("IZ_AS_DaLiImaVideo u da grani imaVideo: " + imaRewardVideo);
        }
        else
        {
            Debug.Log("Udje li u IZ_AS_DaLiImaVideo else grana");
            imaRewardVideo = false;
            LevelManagerScript.Instance.hasRewardVideo = false;
            Debug.Log("IZ_AS_DaLiImaVideo u ne grani imaVideo: " + imaRewardVideo);

        }

    }

    /// <summary>
    /// The argument is ignored; the only effect is showing the level manager's afterRewardVideo
    /// object.
    /// </summary>
    public void IzAS_OdgledaoVideo(string ima)
    {
        
            LevelManagerScript.Instance.afterRewardVideo.SetActive(true);
        Debug.Log("IZ_AS_OdgledanVideo");
    }


    #endregion
}
