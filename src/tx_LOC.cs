using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Labela koja prikazuje prevod svog kljuca. TextManager.LoadLanguage gasi i pali roditelja,
/// pa OnEnable ponovo upise TextManager.GetText(kljuc) u Text.
/// </summary>
public class tx_LOC : MonoBehaviour
{
    public string kljuc;

    void OnEnable()
    {
        GetComponent<Text>().text = TextManager.GetText(kljuc);
    }
}
