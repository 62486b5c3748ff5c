/*
 * Drives the rate prompt and the free-offers menu. Awake counts app starts in PlayerPrefs and
 * opens the rate menu when the stored count reaches 3, unless the player has rated or opted out.
 * ShowOffers shows or hides the offer buttons from the "rated" and "liked" flags and the
 * imaRewardVideo flag. Rating, sharing and reward-video requests call methods on the current
 * Android activity through the Unity player class, and these calls are skipped in the editor. The
 * IzAS_ methods receive a string status that updates the flag or unlocks the offer.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeOffersScript : MonoBehaviour      
{
    /// <summary>
    /// Set both when a video ad is requested and when one is reported watched; it is not read in
    /// this class.
    /// </summary>
    public static bool unlockWeapon;
    [Header("RateMenu")]
    public GameObject rateMenu;
    [Header("FreeOffersMenu")]
    public GameObject freeOffers;
    public GameObject freeOffersButton;
    public GameObject offerVideo;
    public GameObject offerLike;
    public GameObject offerRate;

    
    public void Awake()
    {

        if (PlayerPrefs.GetInt("rated") == 0 && PlayerPrefs.GetInt("dontRate") == 0)
        {
            // GetInt returns 0 for a missing key, so on a fresh install the stored count reads 0,
            // 1, 2, 3. The menu appears on the fourth start, the count restarts at 1, and the menu
            // then returns every third start.
            int x = PlayerPrefs.GetInt("totalStarts");
            if (x == 3)
            {
                rateMenu.SetActive(true);
                x = 0;
            }
            Debug.Log("" + x);
            x++;
            PlayerPrefs.SetInt("totalStarts", x);
            PlayerPrefs.Save();
        }
    }


    public void ShowOffers()
    {
        offerRate.SetActive(true);
        offerLike.SetActive(true);

        // Reads the cached flag only, which changes only when IzAS_statusRewardVideo is called.
        if (imaRewardVideo)
        {
            offerVideo.SetActive(true);
        }
        else
        {
            offerVideo.SetActive(false);
        }
        
        if (PlayerPrefs.GetInt("rated") == 1)
        {
            offerRate.SetActive(false);
        }
        if (PlayerPrefs.GetInt("liked") == 1)
        {
            offerLike.SetActive(false);
        }
    }

    #region Reward videos
    /// <summary>
    /// Separate from GameModeSelection.imaRewardVideo; only IzAS_statusRewardVideo in this class
    /// changes this one.
    /// </summary>
    public static bool imaRewardVideo = false;
    public void CheckIfVideoAvailable()
    {
        DaLiImaVideo();
    }

    public void ShowVideoAd()
    {
        unlockWeapon = true;
        PrikaziRewardVideo();
    }
    #endregion

    public void Unlock()
    {
        freeOffers.SetActive(false);
        freeOffersButton.SetActive(false);
        PlayerPrefs.Save();
    }

    #region AraScripti
    public void LikeUs()
    {
        Application.OpenURL("https://www.facebook.com/example.page/");
        // The like is recorded as soon as the page is opened, so ShowOffers hides the like offer
        // from then on.
        PlayerPrefs.SetInt("liked", 1);
        PlayerPrefs.Save();
    }

    public void share_Adroid()
    {
        if (!Application.isEditor)
        {
            using (AndroidJavaClass nekaKlasa = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject objectKlase = nekaKlasa.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                objectKlase.Call("Share", "");
            }
        }
    }

    public void Rate()
    {
        if (!Application.isEditor)
        {
            using (AndroidJavaClass nekaKlasa = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject objectKlase = nekaKlasa.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                objectKlase.Call("Rate", "");
            }
        }
        offerRate.SetActive(false);
        rateMenu.SetActive(false);
        PlayerPrefs.SetInt("rated", 1);
        PlayerPrefs.Save();
    }

    public void RateLater()
    {
        rateMenu.SetActive(false);
        // From -2, Awake reads -2, -1, 0, 1, 2, 3, so the menu returns on the sixth start after
        // this.
        PlayerPrefs.SetInt("totalStarts", -2); //od -2 bude 1 tek kad se sabere
    }

    public void DontRate()
    {
        rateMenu.SetActive(false);
        // Once set, Awake stops counting starts and the menu no longer opens on its own.
        PlayerPrefs.SetInt("dontRate", 1);
    }


    #endregion

    #region BONUS SCENE STUFF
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
        Debug.Log("Bool promenljiva za video: " + imaRewardVideo);
        // Returns the flag as it stands after the native call; the flag itself changes only
        // through IzAS_statusRewardVideo.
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
        
      
        // Any status other than exactly "ima" clears the flag.
        if (ima.Equals("ima"))
        {
           
            imaRewardVideo = true;
           
        }
        else
        {
            imaRewardVideo = false;
            
        }

       
    }

    /// <summary>
    /// The argument is ignored; a watched video sets unlockWeapon and closes the offers menu
    /// through Unlock.
    /// </summary>
    public void IzAS_OdgledaoVideo(string ima)
    {
        unlockWeapon = true;
        Unlock();

        Debug.Log("IZ_AS_OdgledanVideo");

    }

    #endregion
}
