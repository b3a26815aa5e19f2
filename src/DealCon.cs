/*
 * Counts particle hits down from hp, playing mie on each hit. Once hp is zero, Update calls
 * Subscale on the Scale component every frame. Touching a layer-0 object calls DestroyPlane on
 * GamePlane.
 */
using UnityEngine;

public class DealCon : MonoBehaviour {

	public AudioSource mie;
	public int hp = 1;
	public float oldscale;

	void Start () {
	}

	void OnParticleCollision(GameObject other) {
	   
            // Hits after hp reaches zero are ignored, so hp never goes below zero.
            if (hp> 0) {      
			hp--;
            if (mie)
                if (!mie.isPlaying)
                {
                  mie.Play();
                }
            if (hp == 0) {
            }
			
            }
	}

    void  SubScale (){
		Scale ss = (Scale)gameObject.GetComponent("Scale");
        ss.Subscale();
    }
    void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.layer == 0)
		{

			GameObject.Find ("GamePlane").GetComponent<plane>().DestroyPlane();
		}
        
	}

    // Update is called once per frame
    void Update()
	{
	    // This stays true once reached, so Subscale runs again on every frame.
	    if(hp== 0 )
        {
            SubScale();
        }
    }
}
