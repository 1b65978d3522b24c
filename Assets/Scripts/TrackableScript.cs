using UnityEngine;

/// <summary>
/// Marker types supported by this script.
/// </summary>
public enum MarkerType{
	ASSET_MARKER = 0,
	FILE_MARKER = 1,
	DOWNLOAD_MARKER = 2
};

/// <summary>
/// Trackable script: demonstrates how to assign a game object to any (image) target.
/// </summary>
public class TrackableScript : MonoBehaviour, IDownloadListener {

	public ARScriptWrapper arScript;

	public MarkerType markerType;

	private bool animationStart = false;
	private Renderer[] allMyRenderers;
	private Animation[] targetModelAnimation;

	/// marker file: contain full path to marker data and name. description file has to end with .desc as well as the png/jpg file containing the image of the target
	// if the marker type is set to ASSET_MARKER, this should be the name of the file/asset
	// if the marker type is set to DOWNLOAD_MARKER, this should be the url to the data
	public string markerFileOrURL;

	/// Id of the marker, should be >= 0
	private int markerId = -9999;

	void Start () {

		// storing all renderers from the objects and children
		allMyRenderers = GetComponentsInChildren<Renderer>();
		// storing all animation from the objects and children
		targetModelAnimation = GetComponentsInChildren<Animation>();

		// disable rendering: will be enabled automatically when the target is detected in update function
		setVisibility(false);

		// Animations start stopped and disabled so the first detection plays them from the
		// beginning.
		if(targetModelAnimation != null){
			// animation must be stopped and disabled at the beginning
			for (int i = 0; i < targetModelAnimation.Length; i++) {
				targetModelAnimation[i].enabled = false;
				targetModelAnimation[i].Stop();
			}
		}
		// Without a marker nothing is registered, so markerId stays -9999 and the object stays
		// hidden.
		if(markerFileOrURL == null || markerFileOrURL.Length == 0){
			Debug.LogError("No marker file or URL set!");
			return;
		}
		// Download markers are registered later, from downloadComplete, once the file is on disk.
		if(markerType == MarkerType.DOWNLOAD_MARKER){
			arScript.downloadMarker(markerFileOrURL, this);
		} else {
			loadMarkerFile(markerFileOrURL);
		}
	}

	void Update ()
	{
		int trackedMarker = arScript.getTrackedMarkerId();
		// markerId is -9999 until registration succeeds, and is reset to it on failure.
		if (trackedMarker == markerId) {
			setVisibility(true);

			arScript.transformModel(gameObject.transform);
			renderer.enabled = true;
			// animationStart makes Play run only on the change to tracked, not every frame, which
			// would restart the clip.
			if( animationStart == false){

				if(targetModelAnimation != null){
					//animation start
					for (int i = 0; i < targetModelAnimation.Length; i++) {
						targetModelAnimation[i].enabled = true;
						targetModelAnimation[i].Play();
					}
				}
				animationStart = true;
			}
			// Reset the renderers' enabled field to true every time Update is called while the target is tracked
			for(int i =0; i< allMyRenderers.Length; i++){
				allMyRenderers[i].enabled = true;
			}

		} else {
			setVisibility(false);
			renderer.enabled = false;
			for(int i =0; i< allMyRenderers.Length; i++){
				allMyRenderers[i].enabled = false;
			}

			// Stopping happens only on the change to untracked, so the next detection replays from
			// the start.
			if(animationStart == true){
				if(targetModelAnimation != null){
					for (int i = 0; i < targetModelAnimation.Length; i++) {
						targetModelAnimation[i].enabled = false;
						targetModelAnimation[i].Stop();
					}
				}
				animationStart = false;
			}
		}
	}

	/// <summary>
	/// Sets the visibility of the model and all child objects.
	/// </summary>
	/// <param name="visible">If set to <c>true</c> then visible.</param>
	public void setVisibility(bool visible){
		// Renderers are looked up on every call, so children added after Start are included,
		// unlike allMyRenderers.
		Renderer[] rendererComponents = GetComponentsInChildren<Renderer>();
		foreach (Renderer component in rendererComponents) {
			component.enabled = visible;
		}
	}

	// interface implementation
	public void setDownloadProgress(float progress){
		Debug.Log("download progress: " + progress);
	}

	// interface implementation: loads the downloaded marker file
	public void downloadComplete(string filePath){
		Debug.Log("download complete: " + filePath);
		loadMarkerFile(filePath);
	}

	// interface implementation
	public void downloadError(string error){
		Debug.LogError("Marker download failed: " + error + " url: " + markerFileOrURL);
	}


	private void loadMarkerFile(string markerImagePath){
		// A negative id from registerTrackable means loading failed.
		markerId = arScript.registerTrackable(markerType, markerImagePath);
		if(markerId < 0){
			Debug.Log("Error loading marker from file: " + markerImagePath);
			markerId = -9999;
		}
	}
}
