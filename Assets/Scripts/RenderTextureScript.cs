using UnityEngine;

public class RenderTextureScript : MonoBehaviour {

	public RenderTextureScript () {

	}

	// Use this for initialization
	public void Start () {
		// 700x300 with no depth buffer, and not a power of two.
		RenderTexture renderTexture = RenderTexture.GetTemporary(700, 300, 0, RenderTextureFormat.ARGB32);
		// The instance id keeps each camera's texture name distinct.
		renderTexture.name="storyTexture " + GetInstanceID();
		renderTexture.isPowerOfTwo = false;
		GetComponent<Camera>().targetTexture = renderTexture;
	}
	
	// Update is called once per frame
	public void Update () {
		
	}

	// Gives the temporary texture back when the camera goes, e.g. at the next scene load.
	public void OnDestroy () {
		RenderTexture.ReleaseTemporary(GetComponent<Camera>().targetTexture);
	}
}
