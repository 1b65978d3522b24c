/*
 * Thin wrapper over three AudioSource slots; each play or stop method does nothing when its source
 * is unassigned, so callers need not check for null.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	
	public AudioSource clickAudio;
	public AudioSource bgmAudio;
	public AudioSource shutterAudio;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void playShutterSound(){
		if (shutterAudio != null) {
						shutterAudio.Play ();
				}
	}

	public void playClickSound(){		
		if (clickAudio != null) {
			clickAudio.Play ();
		}
	}
	
	public void playBGM(){
		if (bgmAudio != null) {
			bgmAudio.Play ();
		}
	}
	
	public void stopBGM(){
		if (bgmAudio != null) {
			bgmAudio.Stop ();
		}
	}
}
