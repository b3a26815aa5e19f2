using UnityEngine;

/// <summary>
/// Shrinks a fire that has been put out, a step each call, and destroys it at zero.
/// </summary>
public class Scale : MonoBehaviour {
	public float step = 0.05f;

	public void Subscale(){
		Vector3 scale = transform.localScale - new Vector3(step,step,step);
		if(scale.x <= 0){
			Destroy(gameObject);
			return;
		}
		transform.localScale = scale;
	}
}
