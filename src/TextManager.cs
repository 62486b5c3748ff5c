using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System.IO;

/// <summary>
/// Manages all text that is displayed in the game by loading it from a locale file.    
/// </summary>
public class TextManager : MonoBehaviour {
    private static TextManager instance = null;

/// <summary>
/// Gets the text manager instance. If an instance doesn't exist, it is made with all required components.   
/// </summary>
/// <value>The instantiated text manager.</value>
private static TextManager Instance {
    get {
        if (instance == null) {
            GameObject textManObj = new GameObject("_LNG");
            instance = textManObj.AddComponent<TextManager>();
        }
        return instance;
    }
}

/// <summary>
/// Gets this text manager's instance.
/// </summary>
/// <returns>The TextManager's instance.</returns>
public static TextManager GetInstance() {
    return Instance;
}

// Disables the constructor.
	private TextManager() { }
	
	public void SetLanguage(string lang)
	{
		tmpJez = "set-"+lang;
		
		if (!LoadLanguage(lang))
		{
			LoadLanguage("local_en");
		}
	}
	

	private static string tmpJez;
	
	
static Hashtable textTable;
	
public static bool LoadLanguage (string filename) 

{
tmpJez = "Load-"+filename;
GetInstance();
if (filename == null)
{
    textTable = null;
    return false;
}
string localFilePath = "Languages/"+filename;
TextAsset bindata= Resources.Load(localFilePath, typeof(TextAsset)) as TextAsset;

if (bindata == null) { return false; }

if (textTable == null) { textTable = new Hashtable(); }

textTable.Clear();

// Parse the PO file format.
StringReader sr = new StringReader(bindata.text);
string line = null;
string txtId = null;
string origtxtId = null;
string value = null;
while((line=sr.ReadLine()) != null) {
    if (line.StartsWith("msgid \"")) {
        txtId = line.Substring(7, line.Length - 8);
        origtxtId = txtId;
    } else if (line.StartsWith("msgstr \"")) {
        value = line.Substring(8, line.Length - 9);
    } else if (txtId != null && value != null) {
        textTable[txtId] = value;
        value = null;
        txtId = null;
    }
	else if (line.Length > 0 && !line.StartsWith("#"))
	{
				if (value == null){value = line;
				textTable.Remove(origtxtId);
				textTable.Add(origtxtId, value);
				}
				else 
				{value = value+"\n"+line;
				textTable.Remove(origtxtId);
				textTable.Add(origtxtId, value);}
	}
}
if (txtId != null && value != null) { textTable[txtId] = value; }
		
		tx_LOC[] labele = FindObjectsOfType<tx_LOC>();
		
				foreach (tx_LOC labela in labele)
				{
						labela.transform.parent.gameObject.SetActive(false);
						labela.transform.parent.gameObject.SetActive(true);
				}

	
	sr.Close();
	return true;
}
	
// Retrieves a string from the current language using the translation key.
/// <param name="key">Key.</param>
public static string GetText(string key) {
    if (key != null && TextManager.textTable != null && TextManager.textTable.ContainsKey(key))
    {
        string fromsource = (string)TextManager.textTable[key];
    if (fromsource.Length>0) {key=fromsource;}
    }
    
    
	return key;
}

 
}
