/*
 * Fades the screen's alpha from 0 to 1 on SetUp, then draws the localised UNLOCK text above the
 * unlocked animal's name, in two full-width bands of the 768-wide design layout; nothing is drawn
 * while animal is null.
 */
using UnityEngine;

/// <summary>
/// Tells which dinosaur the keypad has just unlocked.
/// </summary>
public class UnlockViewController : TransitionMonoBehaviour {
	public Animal animal;

	public GUIStyle unlockStyle;
	public GUIStyle nameStyle;

	private string unlockText;
	private Rect unlockRect = new Rect(0f, 400f, 768f, 80f);
	private Rect nameRect = new Rect(0f, 500f, 768f, 80f);

	public override void SetUp() {
		_status = GOBase.Status.SHOW;
		unlockText = DataManager.GetInstance().getText("UNLOCK");
		FadeAnimation fade = new FadeAnimation(this, 1f, false, false, 0f, 1f);
		addGeneralAnimation(fade);
	}

	public override void draw() {
		if (animal == null) {
			return;
		}
		GUI.Label(unlockRect, unlockText, unlockStyle);
		GUI.Label(nameRect, animal.name, nameStyle);
	}
}
