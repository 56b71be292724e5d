using UnityEngine;

public class AudioManager : MonoBehaviour {
	
	void Start () {
		SingletonManager.Instance.audioManager = this;
	}
	
	//plays the clip from its own object, removed when a clip that does not loop has ended
	public void Play(AudioClip clip, Vector3 position, bool loop){
		GameObject audioObject = new GameObject("Audio: " + clip.name);
		audioObject.transform.position = position;
		AudioSource source = audioObject.AddComponent<AudioSource>();
		source.clip = clip;
		source.loop = loop;
		source.Play();
		if(!loop){
			Destroy(audioObject, clip.length);
		}
	}
}
