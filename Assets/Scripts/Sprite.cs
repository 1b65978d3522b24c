using UnityEngine;

/// <summary>
/// A texture with a size on the design layout. The position is the negated top-left corner, so
/// (-10,-33) puts the sprite at (10,33). Without a texture it is only a hit area.
/// </summary>
public class Sprite {
	private Texture2D texture;
	private Vector2 size;
	private Vector2 position;

	public Sprite(Texture2D texture, Vector2 size) : this(texture, size, Vector2.zero) {
	}

	public Sprite(Texture2D texture, Vector2 size, Vector2 position) {
		this.texture = texture;
		this.size = size;
		this.position = position;
	}

	public Rect getDstRect() {
		return new Rect(-position.x, -position.y, size.x, size.y);
	}

	public void update() {
	}

	public void draw() {
		if (texture != null) {
			GUI.DrawTexture(getDstRect(), texture);
		}
	}
}
