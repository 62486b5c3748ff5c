/*
 * When the object starts, it waits 0.4 seconds, opens a fixed store page in the browser, then
 * sends btn_menu_back to the object named _init.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class openUrl : MonoBehaviour
{
    GameObject initGO;
    void Start()
    {
        Otvori_URL();
    }

    public void Otvori_URL()
    {
        StartCoroutine(VratiSeNazad());
    }

    IEnumerator VratiSeNazad()
    {
        yield return new WaitForSeconds(0.4f);
        Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
        // This runs right after OpenURL, so the menu goes back while the store page opens.
        GameObject.Find("_init").SendMessage("btn_menu_back");
    }
}
