using UnityEngine;

/// <summary>
/// Shown while a dinosaur's scene loads: its picture, centred where the wheel had it.
/// </summary>
public class LoadingViewController : TransitionMonoBehaviour {

	public override void SetUp() {
		_status = GOBase.Status.SHOW;
		FadeAnimation fade = new FadeAnimation(this, 1f, false, false, 0f, 1f);
		addGeneralAnimation(fade);
	}

	public void setCenterTexture(Texture2D texture, float width, float height) {
		setSprite(new Sprite(texture, new Vector2(width, height), new Vector2(-384 + width / 2, -540 + height / 2)));
	}
}
