/*
 * Eases this object's rotation each frame toward the static angle rotate around the z axis,
 * reversed when mirror is set. slowMotion and mirror come from main_init.checkKontrole_b entries 2
 * and 3.
 */
using UnityEngine;

public class shakeRotate : MonoBehaviour
{

    public static float rotate;
    public static float rotateFloat = 0.5f;

    public static bool slowMotion;
    private bool mirror;
    private float tmp;


    GameObject init;

    void Start()
    {
      init = GameObject.Find("_init");
      if(init != null){
      slowMotion = main_init.checkKontrole_b[2];
      mirror = main_init.checkKontrole_b[3];}
    }

    void Update()
    {
      if(init == null){
        init = GameObject.Find("_init");
        return;
      }
        if(!slowMotion)
        {
        if(!mirror)
        {
          // Each frame closes the fraction rotateFloat of the remaining gap: with 0.5 and rotate
          // 10 starting from 0, the angle goes 5, 7.5, 8.75. Slow motion uses 0.04 instead.
          Quaternion target = Quaternion.AngleAxis(rotate, Vector3.forward);
        transform.rotation = Quaternion.Slerp(transform.rotation, target, rotateFloat);
        }
        else
        {
          Quaternion target = Quaternion.AngleAxis(rotate, Vector3.back);
        transform.rotation = Quaternion.Slerp(transform.rotation, target, rotateFloat);
        }

        }else{

          Quaternion target = Quaternion.AngleAxis(rotate, mirror ? Vector3.back : Vector3.forward);
          transform.rotation = Quaternion.Slerp(transform.rotation, target, 0.04f);
        }

    }
}
