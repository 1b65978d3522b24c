using UnityEngine;

/// <summary>
/// Base for a stage; Linker calls its Awake, as it does GOBase's.
/// </summary>
public abstract class StageBase : MonoBehaviour {

	public void Awake() {
		awake();
	}

	public virtual void awake() {}
}
