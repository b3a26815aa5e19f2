/*
 * A component with no members; Loading puts it on the plane's fallDtectCube.
 */
using UnityEngine;

public class FallDetectCtrl : MonoBehaviour {
}
