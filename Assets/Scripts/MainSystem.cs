using UnityEngine;

/// <summary>
/// Scale from the 768x1366 design layout to the real screen.
/// </summary>
public class MainSystem {

	public static Vector2 getDisplayScale() {
		return new Vector2(Screen.width / 768f, Screen.height / 1366f);
	}

	public static float getDisplayScaleX() {
		return getDisplayScale().x;
	}

	public static float getDisplayScaleY() {
		return getDisplayScale().y;
	}
}
