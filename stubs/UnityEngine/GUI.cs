// Stand-in for the Unity engine (UnityEngine): the immediate-mode GUI. Nothing is painted: each
// DrawTexture and Label of the frame is recorded with its rect carried through GUI.matrix to
// screen pixels, for the host to read.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class GUIStyle {
	}

	public static class GUI {
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static Color color = Color.white;

		// Host: what this frame drew, a texture's name or a label's text with its screen rect.
		public static readonly List<KeyValuePair<string, Rect>> drawn = new List<KeyValuePair<string, Rect>>();

		public static void DrawTexture(Rect position, Texture image) {
			Record(image == null ? "(no texture)" : image.name, position);
		}

		public static void Label(Rect position, string text, GUIStyle style) {
			Record("\"" + text + "\"", position);
		}

		private static void Record(string what, Rect position) {
			Vector3 a = matrix.MultiplyPoint(new Vector3(position.x, position.y, 0));
			Vector3 b = matrix.MultiplyPoint(new Vector3(position.x + position.width, position.y + position.height, 0));
			drawn.Add(new KeyValuePair<string, Rect>(what, new Rect(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Abs(b.x - a.x), Math.Abs(b.y - a.y))));
		}
	}

	public static class GUIUtility {
		// The scale about the pivot goes on top of the current matrix.
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint) {
			GUI.matrix = Matrix4x4.TRS(pivotPoint, Quaternion.identity, new Vector3(scale.x, scale.y, 1))
				* Matrix4x4.TRS(-pivotPoint, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}
}
