/*
 * Base behaviour for screen objects drawn through Unity's immediate-mode GUI on a 768 by 1366
 * design canvas. Update advances the queued GeneralAnimation list, moves the status from SHOW to
 * NORMAL or from HIDE to OUT once no animation remains, and then calls the subclass update hook.
 * Draw builds a GUI matrix from the scale mode and MainSystem's display scale before calling draw.
 * The mouse helpers undo that same matrix, so hit tests follow the most recent Draw. Subclasses
 * override the lowercase awake, start, update and draw hooks.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class GOBase : MonoBehaviour {
    public Vector2 position;
    public float rotation;
    public int depth;
	private Vector3 _position = new Vector3 ();
	private Vector3 _scale = Vector3.one;
	private Matrix4x4 _matrix;
	private Sprite _sprite;
	public Color color = Color.white;
	public Vector2 scale = Vector2.one;
	private LinkedList<GeneralAnimation> _animations = new LinkedList<GeneralAnimation>();
	private LinkedList<GeneralAnimation> _animationBin = new LinkedList<GeneralAnimation>();
	private float touchTime;
    protected ScaleMode mode;
	public enum ScaleMode {
		SCALE_TO_FIT, SCALE_TO_FILL, ABSOLUTE
	}
	
	public enum Status {
		NORMAL,SHOW, HIDE, OUT
	}
	
	private Vector3 _mousePosition = Vector3.zero;
    private Vector3 _downPosition = Vector3.zero;
    /// <summary>
    /// Starts as OUT, so Update and Draw do nothing until show() or a subclass changes the status.
    /// </summary>
    protected Status _status = Status.OUT;
    public bool visible = true;

    private bool _moved;
    private bool _isDown;

    private Sprite lastMouseDownSprite;
    private float lastClickTime;
    private float mouseDownTime; // in second precision
    private float mouseDownX;
    private float mouseDownY;
	
	public void Awake() {
        awake();
    }

	public void Start() {
        start();
	}

    public virtual Sprite getBackground() {
		return null;
	}

    public virtual void drawNoScale() {
    }

    public void Update() {
        if (_status == Status.OUT) {
            return;
        }
            // The status moves only once no animation is left: SHOW becomes NORMAL on the first
            // Update after the last animation finishes, or at once if none were added.
            if (!isAnimating()) {
				if (_status == Status.SHOW) {
					_status = Status.NORMAL;
				} else if (_status == Status.HIDE) {
					_status = Status.OUT;
					_animations.Clear ();
				}
			} else {
				foreach (GeneralAnimation animation in _animations) {
		            animation.update();
		            if (animation.isFinish())
		                _animationBin.AddLast(animation);
		        }

				// Finished animations are removed after the loop, since changing the LinkedList
				// inside the loop above would break its enumerator.
				foreach (GeneralAnimation animation in _animationBin) {
					_animations.Remove(animation);
				}
				_animationBin.Clear();
			}
		
        if (_sprite != null) {
            _sprite.update();
        }
        update();
    }

    public void Draw() {
		if (!visible || _status == Status.OUT) {
            return;
        }

        float uniformScale = 0;
		if (mode == ScaleMode.SCALE_TO_FIT) {
			// Centres the canvas: a 1080-wide screen at a display scale of 1 gives (1080 - 768) /
			// 2 = 156. The scale field is not recomputed here, and the smaller of its x and y is
			// used.
			_position.x = ( Screen.width -MainSystem.getDisplayScale().x * 768f) / 2f;
			_position.y = ( Screen.height - MainSystem.getDisplayScale().y * 1366f) / 2f;
			uniformScale = scale.x > scale.y ? scale.y : scale.x;
		} else if (mode == ScaleMode.SCALE_TO_FILL) {
			_position.x = 0;
			_position.y = 0;
			
			// Taking the larger ratio covers the whole screen and crops the other axis: a 1536 by
			// 2048 screen at a display scale of 1 gives 2 and about 1.5, so 2 is used.
			scale.x = Screen.width / (768f * MainSystem.getDisplayScale().x);
			scale.y = Screen.height / (1366 * MainSystem.getDisplayScale().y);
			uniformScale = scale.x > scale.y ? scale.x : scale.y;
		} else if (mode == ScaleMode.ABSOLUTE) {
			_position.x = 0;
			_position.y = 0;
			
			scale.x = 1;
			scale.y = 1;
			uniformScale = 1;
		}

        // ABSOLUTE leaves GUI.matrix, GUI.color and _matrix untouched.
        if (mode != ScaleMode.ABSOLUTE) {
			_scale.x = uniformScale;
			_scale.y = uniformScale;
			// M = T + R + S
			_matrix = Matrix4x4.TRS(_position, Quaternion.Euler(0.0f, 0.0f, rotation), _scale);
			GUI.matrix = _matrix;
			// Display scale is applied after the matrix, so isMouseOver must undo both: the
			// division by display scale first, then the inverse matrix.
			GUIUtility.ScaleAroundPivot(MainSystem.getDisplayScale(), Vector2.zero);
			GUI.color = color;
        }
        draw();
    }

    public virtual void awake() {}

    public virtual void start() {}

    public virtual void update() {}

    public virtual void draw() {
        if (_sprite != null) {
            _sprite.draw();
        }
    }

    public virtual void show() {
        _status = Status.SHOW;
    }

    /// <summary>
    /// Update turns HIDE into OUT once the animations end, after which Draw stops rendering.
    /// </summary>
    public virtual void hide() {
        _status = Status.HIDE;
    }

    public Sprite getSprite() {
        return _sprite;
    }

    public void playClickSound() {
        SoundManager soundManager = GetComponent<SoundManager>();
        if (soundManager != null) {
            soundManager.playClickSound();
        }
    }

    // --------------------------- setter and getter -----------------------
    public void setSprite(Sprite sprite) {
        _sprite = sprite;
    }

    public void addGeneralAnimation(GeneralAnimation animation) {
        _animations.AddLast(animation);
    }

    public void clearGeneralAnimation() {
        _animations.Clear();
    }
    
    public Status getStatus() {
		return _status;
	}

	public bool isAnimating() {
		return _animations.Count > 0;
	}

	public bool isMouseOver(Sprite sprite) {
		if (sprite == null) {
			return false;
		}
		
		// Input.mousePosition counts y up from the bottom while GUI counts down from the top,
		// hence the flip before mapping back into design coordinates.
		_mousePosition.x = Input.mousePosition.x;
		_mousePosition.y = Screen.height - Input.mousePosition.y;
		_mousePosition.z = 0;
		
		if (mode != ScaleMode.ABSOLUTE) {
			_mousePosition.x /= MainSystem.getDisplayScaleX();
            _mousePosition.y /= MainSystem.getDisplayScaleY();
			_mousePosition = _matrix.inverse.MultiplyPoint(_mousePosition);
		} 
		

		
		return sprite.getDstRect().Contains(_mousePosition);
		
	}
	public bool isMouseOver() {
		if (_sprite == null) {
			return false;
		}
		
		_mousePosition.x = Input.mousePosition.x;
		_mousePosition.y = Screen.height - Input.mousePosition.y;
		_mousePosition.z = 0;
		
		if (mode != ScaleMode.ABSOLUTE) {
			_mousePosition.x /= MainSystem.getDisplayScaleX();
            _mousePosition.y /= MainSystem.getDisplayScaleY();
			_mousePosition = _matrix.inverse.MultiplyPoint(_mousePosition);
		}
		
		return _sprite.getDstRect().Contains(_mousePosition);
		
	}

	/// <summary>
	/// True on every frame the button is held over the sprite, not only on the press frame.
	/// </summary>
	public bool isMouseDown(Sprite sprite) {
		return Input.GetMouseButton(0) && isMouseOver(sprite);
	}
	
	public bool isMouseDown() {
		return Input.GetMouseButton(0) && isMouseOver();
	}

    // recommend to use this one
    // sprite the mouse over upon the mouse event AND sprite passed in should equal
    // instead of just SpriteUnderMouseDown
    public bool isMouseClick(Sprite sprite) {

        // Frames where the button is held over the sprite only record the sprite and time, and
        // return false. A release frame returns true only if the press began on this sprite, the
        // pointer is still over it, under 0.5 s has passed since it was last held there, and over
        // 0.2 s has passed since the last click. For example, last held at 10.0, released at 10.3,
        // last click at 9.0 gives true. The record is shared by all sprites this object tests.
        bool mouseDown = isMouseDown(sprite);

        // record mouse down event
        if(mouseDown) {
            lastMouseDownSprite = sprite;
            mouseDownTime = Time.timeSinceLevelLoad;
            mouseDownX = _mousePosition.x;
            mouseDownY = _mousePosition.y;
            return false;
        }

        bool mouseUp = Input.GetMouseButtonUp(0);
        bool mouseOver = isMouseOver(sprite);

        bool fired = lastMouseDownSprite == sprite && mouseUp && mouseOver;
        bool quickTap = (Time.timeSinceLevelLoad - mouseDownTime) < 0.5; // tap must be less than 0.5 second

        // Hovering this sprite while the recorded press belongs to another sprite discards that
        // press.
        if(mouseOver && lastMouseDownSprite != sprite) {
            lastMouseDownSprite = null;
            mouseDownTime = 0;
            return false;
        }

        if(fired && Time.timeSinceLevelLoad - lastClickTime > 0.2 && quickTap) {
            lastClickTime = Time.timeSinceLevelLoad;
            lastMouseDownSprite = null;
            mouseDownX = 0;
            mouseDownY =0;
            mouseDownTime = 0;
            playClickSound();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Fires on any release over the object's own sprite, wherever the press began.
    /// </summary>
    public bool isMouseClick() {
        return Input.GetMouseButtonUp(0) && isMouseOver();
    }

}
