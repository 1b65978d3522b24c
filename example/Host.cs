// The host's part, which Unity's editor and player play for the app: builds a scene from the
// project's scripts, runs the player loop over it, taps or points the camera, and prints what
// each frame shows.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using UnityEngine;

public static class Host {
	/// <summary>
	/// Native call into the mediaplayer library. Video reads a nonzero result as playing and the
	/// filled buffer as the stream, and passes the buffer's capacity as the size.
	/// </summary>
	[DllImport("mediaplayer")]
	private static extern int videoplugin_query(StringBuilder url, int size);

	/// <summary>
	/// Returns 0 after a run, or 2 with the usage line when the mode word or the argument count
	/// doesn't fit. For example, screens 3 10,20 starts at view 3 and taps once at (10,20).
	/// </summary>
	public static int Main(string[] args) {
		if (args.Length >= 2 && args[0] == "screens") {
			RunScreens(int.Parse(args[1]), args.Skip(2).ToArray());
		} else if (args.Length >= 3 && args[0] == "ar") {
			RunAr(args[1], args[2], args.Skip(3).ToArray());
		} else {
			Console.Error.WriteLine("usage: screens VIEW [X,Y ...] | ar MARKER VIDEO [FRAME ...]");
			return 2;
		}
		return 0;
	}

	// The screens' GameObject: views in the scene's order, the other screens off until shown.
	public static AppController Screens(int startView) {
		Player.Reset();
		GameObject go = new GameObject("App");
		go.AddComponent<Linker>();
		SoundManager sound = go.AddComponent<SoundManager>();
		// Each source gets an empty clip carrying this name, so the stub AudioSource's play and
		// stop lines show which sound it was.
		sound.clickAudio = Audio(go, "click");
		sound.bgmAudio = Audio(go, "BGM");
		sound.shutterAudio = Audio(go, "shutter");
		AppController app = go.AddComponent<AppController>();
		// Order matters here: startView and ActivateView index this array. So view 3 is
		// MainSelectionViewController, 4 is UnlockViewController and 5 is StampViewController, as
		// AppController's comment lists.
		app.views = new TransitionMonoBehaviour[] {
			go.AddComponent<SplashViewUI>(), go.AddComponent<StampIntroViewController>(),
			go.AddComponent<SettingViewController>(), go.AddComponent<MainSelectionViewController>(),
			go.AddComponent<UnlockViewController>(), go.AddComponent<StampViewController>(),
			go.AddComponent<PasswordViewController>() };
		app.startView = startView;
		// These screens are not in app.views, so ActivateView never switches them. They start
		// disabled so that PrintScreens lists them only once something enables them.
		go.AddComponent<LoadingViewController>().enabled = false;
		go.AddComponent<DinoAliveViewController>().enabled = false;
		go.AddComponent<DinoPopViewController>().enabled = false;
		go.AddComponent<MuseumPiazzaViewController>().enabled = false;
		go.AddComponent<DinosaurViewController>().enabled = false;
		go.AddComponent<ARTrackingViewUI>().enabled = false;
		go.AddComponent<MapViewController>().enabled = false;
		// A blank placeholder, named after its field, for every texture the scene would assign.
		foreach (Component component in go.GetComponents<Component>()) {
			// GetFields() returns public fields only, so private textures stay unset. This loop
			// must follow every AddComponent above, or later components would be skipped.
			foreach (FieldInfo field in component.GetType().GetFields().Where(f => f.FieldType == typeof(Texture2D))) {
				Texture2D texture = new Texture2D(1, 1);
				// GUI.drawn records a texture by its name, so the printout shows which field was
				// drawn.
				texture.name = field.Name;
				field.SetValue(component, texture);
			}
		}
		return app;
	}

	private static AudioSource Audio(GameObject go, string name) {
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = new AudioClip();
		source.clip.name = name;
		return source;
	}

	public static void Frames(int count) {
		for (int i = 0; i < count; i++) {
			Player.Frame();
		}
	}

	// A press frame and a release frame at a screen pixel (y down from the top), then a few more.
	public static void Tap(float x, float y) {
		// Screen.height - y turns the top-down tap position into the bottom-up mousePosition. If
		// Screen.height is 1366, tapping at y 100 gives 1266.
		Input.mousePosition = new Vector3(x, Screen.height - y, 0);
		Input.mouseHeld = true;
		Player.Frame();
		Input.mouseHeld = false;
		Input.mouseReleased = true;
		Player.Frame();
		Input.mouseReleased = false;
		// The eight extra frames make ten frames per tap, the same count RunScreens runs before
		// its first print.
		Frames(8);
	}

	private static void RunScreens(int startView, string[] taps) {
		AppController app = Screens(startView);
		Frames(10);
		PrintScreens(app, "start");
		foreach (string tap in taps) {
			// Each tap is X,Y in screen pixels; an entry without a comma throws here.
			string[] xy = tap.Split(',');
			Tap(float.Parse(xy[0]), float.Parse(xy[1]));
			PrintScreens(app, "tap " + tap);
		}
		Console.WriteLine("PlayerPrefs:");
		foreach (var pref in PlayerPrefs.values) {
			Console.WriteLine("  " + pref.Key + " = " + pref.Value);
		}
	}

	private static void PrintScreens(AppController app, string what) {
		var shown = app.GetComponents<TransitionMonoBehaviour>().Where(v => v.enabled).Select(v => v.GetType().Name);
		Console.WriteLine("== " + what + ": " + string.Join(", ", shown));
		foreach (var drawn in GUI.drawn) {
			Console.WriteLine("  " + drawn.Key + " " + drawn.Value);
		}
	}

	// The AR scene: tracker, a dinosaur with a body and a TV, a story camera, a reminder and the
	// story video. A marker that is an http URL is downloaded.
	public static ARScriptWrapper Ar(string marker, string videoURL) {
		Player.Reset();
		ARScriptWrapper tracker = new GameObject("AR camera").AddComponent<ARScriptWrapper>();
		GameObject model = new GameObject("dinosaur");
		model.AddComponent<Renderer>();
		TrackableScript trackable = model.AddComponent<TrackableScript>();
		trackable.arScript = tracker;
		// Any value starting with http, including https, becomes a DOWNLOAD_MARKER. Anything else
		// is a FILE_MARKER path, such as markers/trex for markers/trex.desc and its png or jpg.
		trackable.markerType = marker.StartsWith("http") ? MarkerType.DOWNLOAD_MARKER : MarkerType.FILE_MARKER;
		trackable.markerFileOrURL = marker;
		Child(model, "body").AddComponent<Animation>();
		GameObject tv = Child(model, "TV");
		VideoTexture video = tv.AddComponent<VideoTexture>();
		video.model = tv;
		video.videoURL = videoURL;
		video.videoWidth = 320;
		video.videoHeight = 240;
		tv.AddComponent<SetRenderQueue>();
		GameObject story = new GameObject("story camera");
		story.AddComponent<Camera>();
		story.AddComponent<RenderTextureScript>();
		new GameObject("reminder").AddComponent<Renderer>().gameObject.AddComponent<VisibleReminder>();
		new GameObject("story video").AddComponent<CommonVideoTexture>();
		return tracker;
	}

	private static GameObject Child(GameObject parent, string name) {
		GameObject child = new GameObject(name);
		// Setting transform.parent also adds the child to the parent's children list, which
		// GetComponentsInChildren walks. The Renderer lets PrintAr read renderer.enabled.
		child.transform.parent = parent.transform;
		child.AddComponent<Renderer>();
		return child;
	}

	// The plugin's stream and whether it plays.
	public static string Video() {
		StringBuilder url = new StringBuilder(4096);
		bool playing = videoplugin_query(url, url.Capacity) != 0;
		return (playing ? "playing " : "stopped ") + url;
	}

	private static void RunAr(string marker, string videoURL, string[] frames) {
		ARScriptWrapper tracker = Ar(marker, videoURL);
		// Ar sets no targetTexture on the story camera, so it is read only after this first frame
		// has run.
		Player.Frame();
		Camera story = GameObject.Find("story camera").GetComponent<Camera>();
		CommonVideoTexture storyVideo = GameObject.Find("story video").GetComponent<CommonVideoTexture>();
		storyVideo.startPlayback(videoURL, story.targetTexture.GetNativeTextureID());
		foreach (string frame in frames) {
			// A touch frame holds one Began touch for that frame only; every other frame clears
			// touches.
			Input.touches = frame == "touch" ? new[] { new Touch { phase = TouchPhase.Began } } : new Touch[0];
			if (frame == "pause" || frame == "resume") {
				// Pause, resume and touch leave cameraFrame as it was, so the last image stays in
				// view. The word none clears it, and any other word is taken as an image path.
				Player.Pause(frame == "pause");
			} else if (frame != "touch") {
				tracker.cameraFrame = frame == "none" ? null : frame;
			}
			Player.Frame();
			PrintAr(tracker, frame);
		}
		storyVideo.stopPlayback();
		Console.WriteLine("video: " + Video());
	}

	private static void PrintAr(ARScriptWrapper tracker, string frame) {
		string[] names = { "dinosaur", "body", "TV", "reminder" };
		Transform tv = GameObject.Find("TV").transform;
		RenderTexture story = GameObject.Find("story camera").GetComponent<Camera>().targetTexture;
		Console.WriteLine("== " + frame + ": tracked " + tracker.getTrackedMarkerId());
		Console.WriteLine("  renders: " + string.Join(", ", names.Where(n => GameObject.Find(n).renderer.enabled)));
		// Only body has an Animation, so for the other names ?. yields null and the comparison
		// with true gives false.
		Console.WriteLine("  animates: " + string.Join(", ", names.Where(n => GameObject.Find(n).GetComponent<Animation>()?.isPlaying == true)));
		Console.WriteLine("  TV: rotation " + tv.rotation + ", render queue " + tv.renderer.material.renderQueue);
		Console.WriteLine("  story camera: " + story.name + " " + story.width + "x" + story.height);
		Console.WriteLine("  video: " + Video());
	}
}
