using UnityEngine;

/// <summary>
/// Moves the alpha of the screen's color from one value to another.
/// </summary>
public class FadeAnimation : GeneralAnimation {
	private float _from;
	private float _to;

	public FadeAnimation(GOBase go, float duration, bool loop, bool reverse, float from, float to) : base(go, duration, loop, reverse) {
		_from = from;
		_to = to;
	}

	protected override void transform() {
		_go.color.a = _from + (_to - _from) * _percentage;
	}

	protected override void reverse() {
		float from = _from;
		_from = _to;
		_to = from;
	}

	protected override void finish() {
		_go.color.a = _to;
	}
}
