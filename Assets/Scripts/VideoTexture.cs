using UnityEngine;
using System.Runtime.InteropServices;

public class VideoTexture : MonoBehaviour {
	// Set the TV plane GO here on Inspector
	public GameObject model;

	public int videoWidth;		// RGBA: videoActual is 4x the size, BGR: 3x
	public int videoHeight;

	public string videoURL;

	// Library interface
	[DllImport ("mediaplayer")]
	private static extern void videoplugin_initRendering();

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

	private bool isPlaying;
	private bool userPaused;

	void Start () {
		CreateTextureAndPassToPlugin();
	}
		
	// Creates the video texture, puts it on the model and hands it to the plugin
	void CreateTextureAndPassToPlugin () {

		// The texture size comes from videoWidth and videoHeight in the Inspector.
		Texture2D tex = new Texture2D (videoWidth, videoHeight, TextureFormat.ARGB32, false);
		tex.filterMode = FilterMode.Point;
		tex.Apply();

		// Set texture onto our material
		model.renderer.material.mainTexture = tex;
		
		// Pass texture pointer to the plugin
		videoplugin_setTextureId (tex.GetNativeTextureID ());

		// The texture id is handed to the plugin before the stream is opened and rendering
		// initialised.
		bool status = videoplugin_openStream (videoURL);

		if (!status) {
			Debug.Log ("Unable to open URL");
		}

		// initialise OpenGL rendering
		videoplugin_initRendering ();
	}

	void Update(){
		transform.Rotate (270.0f, 0, 0);

		// Playback follows the renderer's enabled flag, which the tracking script switches with
		// the target.
		if (gameObject.renderer.enabled) {
			// keep playing if it's not paused
			if(!isPlaying && !userPaused) {
				videoplugin_start ();
				isPlaying = true;
			}	
			
			// check every frame to see if the object has been touched
			for(int i=0;i<Input.touchCount;i++)
			{
				if(Input.GetTouch(i).phase == TouchPhase.Began)
				{
					if(userPaused){
						videoplugin_start();
						userPaused = false;
					}else{
						videoplugin_stop();
						userPaused = true;
					}

				}
			}
		} else if(isPlaying) {
			videoplugin_stop ();
			isPlaying = false;
		}

		// Let the plugin render the current video frame.
		videoplugin_nativeRender();
	}

	/// <summary>
	/// isPlaying is unchanged across an app pause, so resuming restarts only a video that was
	/// playing and not paused by the user.
	/// </summary>
	void OnApplicationPause(bool pauseStatus){
		if(pauseStatus){
			if(isPlaying) {
				videoplugin_stop ();
			}
		}else{
			if(isPlaying && !userPaused){
				videoplugin_start();
			}
		}
	}
}
