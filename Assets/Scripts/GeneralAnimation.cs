/*
 * Time-based animation that a GOBase advances once per frame from its Update; subclasses supply
 * transform, reverse and finish.
 */
using UnityEngine;

public abstract class GeneralAnimation {
	protected GOBase _go;
	protected float _startTime;
	protected float _pastTime;
	protected float _percentage;
	protected float _duration;
	protected bool _loop;
	protected bool _reverse;
	protected bool _finish;
	
	public GeneralAnimation(GOBase go, float duration, bool loop, bool reverse) {
		_go = go;
		_startTime = Time.time;
		_duration = duration;
		_loop = loop;
		_reverse = reverse;
	}
	
	public void update() {
		_pastTime = Time.time - _startTime;
		// Eases out as sin(90° × elapsed / duration): halfway through gives sin 45°, about 0.707.
		_percentage = Mathf.Sin(Mathf.PI / 180 * _pastTime / _duration * 90);
		if (_pastTime < _duration) {
			transform();
		} else {
			if (_loop) {
				// A loop keeps the overshoot past the duration, so repeated cycles do not drift.
				_startTime = Time.time - (_pastTime - _duration);
				_pastTime = Time.time - _startTime;
				_percentage = Mathf.Sin(Mathf.PI / 180 * _pastTime / _duration * 90);
				if (_reverse) {
					reverse();
				}
				transform ();
			} else {
				finish();
				_finish = true;
			}
		}
	}
	
	public bool isFinish() {
		return _finish;
	}

	protected abstract void transform();
	protected abstract void reverse();
	protected abstract void finish();
}
