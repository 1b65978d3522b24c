using UnityEngine;

/// <summary>
/// A screen that AppController sets up and tears down. OnGUI draws the background and
/// drawNoScale in screen pixels, with the scaled design layout between them.
/// </summary>
public abstract class TransitionMonoBehaviour : GOBase {

	public virtual void SetUp() {
		_status = Status.SHOW;
	}

	public virtual void TearDown() {
		_status = Status.OUT;
	}

	public void OnGUI() {
		Sprite background = getBackground();
		if (background != null) {
			background.draw();
		}
		Draw();
		GUI.matrix = Matrix4x4.identity;
		drawNoScale();
	}
}
