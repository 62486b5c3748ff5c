/*
 * On any collision hides the mesh, stops the trail particles, plays the splash particles and
 * destroys the object two seconds later so the splash can finish.
 */
using UnityEngine;


public class FxSplash : MonoBehaviour {

    Rigidbody rb;
    public ParticleSystem Ps_Splash;
    public ParticleSystem Ps_Trail;

    MeshRenderer mh;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        mh = GetComponent<MeshRenderer>();
    }

    void OnCollisionEnter(Collision collision) 
    {
        mh.enabled = false;
        Ps_Trail.Stop();
        Ps_Splash.Play();
        Invoke("DestroyFx", 2);
    }

    void DestroyFx()
    {
            Destroy(gameObject);
    }

}
