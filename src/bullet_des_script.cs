using UnityEngine;

/// <summary>
/// Class, Koji omogucava zivotni vek metka. 
/// </summary>
public class bullet_des_script : MonoBehaviour
{

    private void UnistiME() {
        Destroy(gameObject);    
    }
}
