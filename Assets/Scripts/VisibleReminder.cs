using UnityEngine;

/// <summary>
/// Visible reminder.
/// </summary>
public class VisibleReminder : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}

	void Update () {
		// Forces the renderer on every frame, overriding any hiding done elsewhere.
		gameObject.renderer.enabled=true;
	}
}
