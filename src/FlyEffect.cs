using UnityEngine;

/// <summary>
/// The effect that shows while the plane flies high; its particles are on this object.
/// </summary>
public class FlyEffect : MonoBehaviour {
	public bool isStop = true;

	public void ShowEffect(){
		isStop = false;
		GetComponent<ParticleSystem>().Play();
	}

	public void stopEffect(){
		isStop = true;
		GetComponent<ParticleSystem>().Stop();
	}
}
