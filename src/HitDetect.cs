using UnityEngine;

public class HitDetect : MonoBehaviour {
    public bool ishit=false;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnTriggerEnter(Collider other) {

        // Any object on layer 11 is ignored; every other trigger contact sets the flag.
        if (other.gameObject.layer != 11) {
            ishit = true;
        }
       
    }

    void OnTriggerExit(Collider other) {
        if (other.gameObject.layer != 11) {
            // This is a single flag, not a count, so leaving any one collider clears it even if
            // another still overlaps.
            ishit = false;
        }
    }
}
