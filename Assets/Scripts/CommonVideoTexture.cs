/*
 * Drives a native media plugin that plays a video stream into a texture. startPlayback stores a
 * new URL and texture id and raises a flag. LateUpdate then opens and starts the stream on a
 * worker thread, off the main thread. Update asks the plugin to render every frame.
 */
using System;
using System.Threading;
using UnityEngine;
using System.Runtime.InteropServices;

public class CommonVideoTexture : MonoBehaviour {
	[DllImport ("mediaplayer")]
	private static extern void videoplugin_setTextureId(int textureId);
	
	[DllImport ("mediaplayer")]
	private static extern bool videoplugin_openStream(string url);
	
	[DllImport ("mediaplayer")]
	private static extern void videoplugin_stop();
	
	[DllImport ("mediaplayer")]
	private static extern void videoplugin_start();
	
	[DllImport ("mediaplayer")]
	private static extern void videoplugin_nativeRender();
	
	private string currentURL = string.Empty;
	private int currentTextureId = -1;
	private bool isPlaying = false;
	private bool changeUrl = false;
	private Thread streamThread = null;

	public bool startPlayback(string url, int textureId) {
		Debug.Log ("start url: " + url);
		// A new URL, including the first one since currentURL starts empty, only queues a switch.
		// The same URL restarts playback at once if it is stopped.
		if (currentURL == null || (!currentURL.Equals(url))) {
			currentTextureId = textureId;
			currentURL = url;
			changeUrl = true;
		}
		else if (!isPlaying) {
			videoplugin_start();
			isPlaying = true;
		}
		
		return true;
	}

	public void stopPlayback() {
		Debug.Log ("stop playback");
 		videoplugin_stop();
		isPlaying = false;
	}
	
	void Update(){
		videoplugin_nativeRender();
	}
	
	void LateUpdate() {
		if (changeUrl) {
			changeUrl = false;
			// The previous open must finish before the plugin is stopped and reopened.
			if (streamThread != null) {
				if (streamThread.IsAlive) {
					streamThread.Join();
				}
				videoplugin_stop();
			}
			streamThread = new Thread(StartStream);
			streamThread.Start();
		}
	}
	
	/// <summary>
	/// Runs on the worker thread with the values from the latest startPlayback call. If the stream
	/// fails to open, it returns without starting playback.
	/// </summary>
	void StartStream(){
		Debug.Log ("changing video url");
		videoplugin_setTextureId (currentTextureId);
		bool status = videoplugin_openStream(currentURL);
		if (!status) {
			Debug.Log ("Unable to open URL");
			return;
		}
		videoplugin_start();
	}
}
