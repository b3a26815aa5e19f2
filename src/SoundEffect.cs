using UnityEngine;

/// <summary>
/// One-shot sounds: plays the clip Resources "Sound/"+name once, only while sound is on.
/// </summary>
public class SoundEffect : MonoBehaviour {

	public static void PlayEffect(string name){
		PlayEffect(name,1f,1f);
	}

	public static void PlayEffect(string name,float volume,float pitch){
		if(!GameData.isSoundOn){
			return;
		}
		AudioClip clip = (AudioClip)Resources.Load("Sound/" + name);
		GameObject sound = new GameObject("SoundEffect");
		AudioSource source = sound.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.pitch = pitch;
		source.Play();
		// The object goes once the clip has played.
		Destroy(sound,clip.length);
	}
}
