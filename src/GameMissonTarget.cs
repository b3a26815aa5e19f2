/*
 * Runs one mission target whose behaviour depends on the string targetName. "fire" targets finish
 * once their fire objects are gone, and they drive a low-height warning and a height readout.
 * "FlyPoint" markers face the plane and are collected when it enters them. "StopPoint" targets
 * finish once the plane rests inside them. Every handler finds the plane by the name "GamePlane",
 * and only acts while isNow is set. Triggers react only to the collider named "landCube", and
 * Reset restores what Start captured.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameMissonTarget : MonoBehaviour {
    public string targetName= "StopPoint";
    public List<GameObject> firelist;
    public bool isOver = false;
    public bool isNow = false;
    public bool islock = false;
    /// <summary>
    /// Static, so all targets share it: each collected FlyPoint raises it by 0.1 so successive
    /// bells climb in pitch, and Reset never lowers it.
    /// </summary>
    public static float pitch = 1;
    private Vector3 oldRotation;
    private Vector3 oldPosition;
    private Vector3 oldScale;
    private Color oldColor;
    private bool hasland = false;
    /// <summary>
    /// True while the landCube collider is inside a fire target's trigger; it decides whether a low
    /// altitude sounds the warning.
    /// </summary>
    private bool isin = false;
    // Use this for initialization
    void Start() {
        // Captured once for Reset; only FlyPoint targets also save their colour before being
        // greyed.
        oldPosition = this.transform.position;
        oldRotation = this.transform.rotation.eulerAngles;
        oldScale = this.transform.localScale;
        if (targetName == "FlyPoint") {
            oldColor = this.renderer.material.color;
            this.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
        }
    }

    // Update is called once per frame
    void Update() {
        // 火焰点
        if (targetName == "fire" && isNow) {
            // Destroyed fire objects compare equal to null in Unity, so they are removed here;
            // once the list is empty the target counts as over.
            for (int j = 0; j < firelist.Count; j++) {
                if (firelist[j] == null) {
                    firelist.RemoveAt(j);
                }
            }
            if (firelist.Count == 0) {
                isOver = true;
            }
            // Completion is checked before this return, so it still registers when the plane is
            // not flying; outside flight the warning is silenced and the readout is not updated.
            if (GameObject.Find("GamePlane").GetComponent<plane>().state != "flight") {
                GameObject.Find("GamePlane").GetComponent<plane>().warning.Stop();
                return;
            }
            float height = GameObject.Find("GamePlane").transform.position.y - this.transform.position.y;
            // The warning plays only when the plane is inside the trigger and less than 100 units
            // above the target; every other case stops it.
            if (height < 100) {
                if (isin) {
                    if (!GameObject.Find("GamePlane").GetComponent<plane>().warning.isPlaying) {
                        GameObject.Find("GamePlane").GetComponent<plane>().warning.Play();
                    }
                } else {
                    GameObject.Find("GamePlane").GetComponent<plane>().warning.Stop();
                }
            } else {
                if (isin) {
                    if (GameObject.Find("GamePlane").GetComponent<plane>().warning.isPlaying) {
                        GameObject.Find("GamePlane").GetComponent<plane>().warning.Stop();
                    }
                } else {
                    GameObject.Find("GamePlane").GetComponent<plane>().warning.Stop();
                }
            }
            // The readout compresses large heights: below 200 it shows half the height (150 gives
            // 75), and above it shows 100 plus a tenth of the excess (300 gives 110), so both
            // branches meet at 100.
            if (height < 200) {
                GameObject.Find("a_FlyUICamera").GetComponent<FlyUICtrl>().SetHeight(0.5f * height);
            } else {
                GameObject.Find("a_FlyUICamera").GetComponent<FlyUICtrl>().SetHeight(100 + ((height - 200) * 0.1f));
            }
        }
        if (targetName == "FlyPoint" && isNow) {
            if (Vector3.Distance(GameObject.Find("GamePlane").transform.position, this.transform.position) > 30) {
                this.gameObject.transform.LookAt(GameObject.Find("GamePlane").transform);
            }

        }

        // hasland is set by the trigger handlers, so the stop point completes only with the plane
        // inside it, in the landing state and at zero speed.
        if (targetName == "StopPoint" && hasland) {
            if (GameObject.Find("GamePlane").GetComponent<plane>().state == "landing" && GameObject.Find("GamePlane").GetComponent<plane>().flySpeed == 0) {
                isOver = true;
            }
        }


    }

    public void Reset() {
        if (targetName == "FlyPoint") {
            this.transform.position = oldPosition;
            this.transform.rotation = Quaternion.Euler(oldRotation);
            this.transform.localScale = oldScale;
            this.renderer.material.color = oldColor;
            isOver = false;
            isNow = false;
        }

        if (targetName == "StopPoint") {
            this.transform.position = oldPosition;
            this.transform.rotation = Quaternion.Euler(oldRotation);
            this.transform.localScale = oldScale;
            isNow= false;
            isOver= false;
            hasland = false;
        }

        // Only scale and flags are restored for this name; position and rotation stay as they are.
        if (targetName == "FirePoint") {
           
            this.transform.localScale = oldScale;
            isOver = false;
            isNow = false;
            islock = false;
        }
    }
    void OnTriggerExit(Collider other) {
        if (isNow ) {

            if (targetName == "fire") {
                if (other.gameObject.name == "landCube") {
                    GameObject.Find("a_FlyUICamera").GetComponent<FlyUICtrl>().HideHeight();
                    isin = false;
                }
            }

            if (targetName == "StopPoint"  ) {
                if (other.gameObject.name == "landCube") {
                    hasland = false;
                }
            }
        }


    }

    void OnTriggerEnter(Collider other) {
        if (isNow ) {
            if (targetName == "fire") {

                if (other.gameObject.name == "landCube") {
                    GameObject.Find("a_FlyUICamera").GetComponent<FlyUICtrl>().ShowHeight();
                    isin = true;
                }
            }

            if (targetName == "StopPoint") {

                if (other.gameObject.name == "landCube") {
                    hasland = true;
                }
            }

            // The !isOver test makes collection happen once: the marker turns red, spins for a
            // second, then shrinks to nothing, and the bell plays at the raised pitch.
            if (targetName == "FlyPoint" && !isOver) {

                if (other.gameObject.name == "landCube") {
                    Debug.Log("haha");
                    this.gameObject.renderer.material.color = new Color(1.0f, 0.0f, 0.0f, 1.0f);
                    iTween.RotateTo(this.gameObject, iTween.Hash("y", 3600, "time", 1));
                    iTween.ScaleTo(this.gameObject, iTween.Hash("x", 0, "y", 0, "time", 0, "delay", 1));
                    pitch += 0.1f;
                    SoundEffect.PlayEffect("ps_Bell", 1.0f, pitch);
                    isOver = true;
                }

            }
        }
    }
}
