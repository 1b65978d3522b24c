/*
 * Drives the augmented-reality scene through Host and the stub player loop, and checks what it
 * shows, plays and logs. Each test writes marker files and a video file into its own temporary
 * folder, builds the scene with Host.Ar, and runs frames with Host.Frames. Between frames it sets
 * the tracker's cameraFrame to change what is in view. Visibility is read from renderers and the
 * body's Animation, and video state from the string Host.Video returns. Errors come from console
 * output captured by Scene.Log.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class ArTests {
	/// <summary>
	/// xUnit builds a new instance for each test, so every test writes into its own folder.
	/// </summary>
	readonly string folder = Directory.CreateTempSubdirectory().FullName;

	// NAME.desc with NAME.png beside it, and the image the camera sees when it looks at it.
	string Marker(string name) {
		File.WriteAllText(Path.Combine(folder, name + ".desc"), "target " + name);
		File.WriteAllText(Path.Combine(folder, name + ".png"), "image of " + name);
		return Path.Combine(folder, name);
	}

	string Video() {
		string video = Path.Combine(folder, "story.mp4");
		File.WriteAllText(video, "frames");
		return video;
	}

	static bool Shows(string name) {
		return GameObject.Find(name).renderer.enabled;
	}

	static bool Animates() {
		return GameObject.Find("body").GetComponent<Animation>().isPlaying;
	}

	[Fact]
	public void Model_shows_and_animates_while_its_file_marker_is_seen() {
		string marker = Marker("lufen");
		ARScriptWrapper tracker = Host.Ar(marker, Video());
		// Set before the marker is seen; once it is tracked, the x of 1 must become the dinosaur's
		// x.
		tracker.markerPosition = new Vector3(1, 2, 3);
		Host.Frames(1);
		Assert.False(Shows("dinosaur") || Shows("TV") || Animates());
		tracker.cameraFrame = marker + ".png";
		Host.Frames(1);
		Assert.True(Shows("dinosaur") && Shows("body") && Shows("TV") && Animates());
		Assert.Equal(1, GameObject.Find("dinosaur").transform.position.x);
		// Another marker's image does not match this marker, so everything hides; switching back
		// must show and animate again.
		tracker.cameraFrame = Marker("wall") + ".png";
		Host.Frames(1);
		Assert.False(Shows("dinosaur") || Shows("body") || Animates());
		tracker.cameraFrame = marker + ".png";
		Host.Frames(1);
		Assert.True(Shows("body") && Animates());
	}

	[Fact]
	public void Model_shows_with_a_marker_downloaded_from_its_url() {
		string marker = Marker("trex");
		MemoryStream zip = new MemoryStream();
		using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create, true)) {
			archive.CreateEntryFromFile(marker + ".desc", "trex.desc");
			archive.CreateEntryFromFile(marker + ".png", "trex.png");
		}
		// Binding port 0 lets the system pick a free loopback port, released again for the
		// HttpListener.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint) free.LocalEndpoint).Port;
		free.Stop();
		HttpListener server = new HttpListener();
		server.Prefixes.Add("http://127.0.0.1:" + port + "/");
		server.Start();
		// Answers one request with the zip bytes, whatever path is asked for.
		Task.Run(() => {
			HttpListenerContext context = server.GetContext();
			context.Response.OutputStream.Write(zip.ToArray());
			context.Response.Close();
		});
		ARScriptWrapper tracker = Host.Ar("http://127.0.0.1:" + port + "/trex.zip", Video());
		Host.Frames(1);
		// The server stops after the first frame, so the later frame can only show the model from
		// an archive fetched during that frame.
		server.Stop();
		tracker.cameraFrame = marker + ".png";
		Host.Frames(1);
		Assert.True(Shows("dinosaur") && Animates());
	}

	[Theory]
	[InlineData("", "error: No marker file or URL set!")]
	[InlineData("no/such/marker", "Error loading marker from file: no/such/marker")]
	[InlineData("http://127.0.0.1:1/trex.zip", "error: Marker download failed:")]
	public void Model_stays_hidden_when_its_marker_fails(string marker, string error) {
		ARScriptWrapper tracker = Host.Ar(marker, Video());
		// Only the first frame's output is captured; the next frame puts a matching image in view
		// to prove a failed marker still stays hidden.
		string log = Scene.Log(() => Host.Frames(1));
		tracker.cameraFrame = Marker("trex") + ".png";
		Host.Frames(1);
		Assert.Contains(error, log);
		Assert.False(Shows("dinosaur") || Animates());
	}

	[Fact]
	public void Video_plays_on_the_tv_while_shown_and_pauses_on_touch_and_app_pause() {
		string marker = Marker("lufen");
		string video = Video();
		ARScriptWrapper tracker = Host.Ar(marker, video);
		Host.Frames(1);
		Assert.Equal(320, GameObject.Find("TV").renderer.material.mainTexture.width);
		Assert.Equal("stopped " + video, Host.Video());
		tracker.cameraFrame = marker + ".png";
		Host.Frames(1);
		Assert.Equal("playing " + video, Host.Video());
		// The touch stays in the list for the next frame too; each frame holding a Began touch
		// flips the state, so stopped is followed by playing.
		Input.touches = new[] { new Touch { phase = TouchPhase.Began } };
		Host.Frames(1);
		Assert.Equal("stopped " + video, Host.Video());
		Host.Frames(1);
		Assert.Equal("playing " + video, Host.Video());
		Input.touches = new Touch[0];
		// Pause sends OnApplicationPause straight to every behaviour, so no frame is needed before
		// the check.
		Player.Pause(true);
		Assert.Equal("stopped " + video, Host.Video());
		Player.Pause(false);
		Assert.Equal("playing " + video, Host.Video());
		tracker.cameraFrame = null;
		Host.Frames(1);
		Assert.Equal("stopped " + video, Host.Video());
	}

	[Fact]
	public void Video_reports_a_url_that_will_not_open() {
		string log = Scene.Log(() => {
			Host.Ar(Marker("lufen"), "http://127.0.0.1:1/story.mp4");
			Host.Frames(1);
		});
		Assert.Contains("Unable to open URL", log);
		Assert.Equal("stopped ", Host.Video());
	}

	[Fact]
	public void Story_video_opens_off_the_frame_resumes_the_same_url_and_stops() {
		string video = Video();
		Host.Ar(Marker("lufen"), "not opened");
		Host.Frames(1);
		CommonVideoTexture story = GameObject.Find("story video").GetComponent<CommonVideoTexture>();
		// Two requests for the same URL open nothing before a frame; the open starts in the frame
		// and completes on another thread, hence the polling for up to five seconds.
		story.startPlayback(video, 7);
		story.startPlayback(video, 7);
		Assert.Equal("stopped ", Host.Video());
		Host.Frames(1);
		Stopwatch wait = Stopwatch.StartNew();
		while (Host.Video() != "playing " + video && wait.ElapsedMilliseconds < 5000) {
			Thread.Sleep(10);
		}
		Assert.Equal("playing " + video, Host.Video());
		// Stopping keeps the URL, and restarting with it plays at once, with no frame.
		story.stopPlayback();
		Assert.Equal("stopped " + video, Host.Video());
		story.startPlayback(video, 7);
		Assert.Equal("playing " + video, Host.Video());
	}

	[Fact]
	public void Story_video_waits_for_an_open_in_progress_before_opening_a_new_url() {
		string slow = Path.Combine(folder, "slow.mp4"), video = Video();
		// mkfifo makes a named pipe, and opening it for reading blocks until a writer opens it,
		// which holds the first open in progress; this needs mkfifo on the system.
		Process.Start("mkfifo", slow).WaitForExit();
		Host.Ar(Marker("lufen"), "not opened");
		Host.Frames(1);
		CommonVideoTexture story = GameObject.Find("story video").GetComponent<CommonVideoTexture>();
		// streamThread is private, so reflection reads the thread behind the current open.
		FieldInfo streamThread = typeof(CommonVideoTexture).GetField("streamThread", BindingFlags.NonPublic | BindingFlags.Instance);
		story.startPlayback(slow, 7);
		Host.Frames(1);
		Thread first = (Thread) streamThread.GetValue(story);
		story.startPlayback(video, 7);
		// The slow stream opens only once something writes to it.
		Thread writer = new Thread(() => { Thread.Sleep(300); File.OpenWrite(slow).Dispose(); });
		writer.Start();
		Host.Frames(1);
		writer.Join();
		// Both opens are joined first, so the later URL must be the one playing once the blocked
		// open finally completes.
		first.Join();
		((Thread) streamThread.GetValue(story)).Join();
		Assert.Equal("playing " + video, Host.Video());
	}

	[Fact]
	public void Story_camera_renders_into_a_700x300_texture() {
		Host.Ar(Marker("lufen"), Video());
		Host.Frames(1);
		RenderTexture texture = GameObject.Find("story camera").GetComponent<Camera>().targetTexture;
		Assert.Equal((700, 300, false), (texture.width, texture.height, texture.isPowerOfTwo));
	}

	[Fact]
	public void Reminder_is_shown_again_whatever_hides_it() {
		Host.Ar(Marker("lufen"), Video());
		Host.Frames(1);
		GameObject.Find("reminder").renderer.enabled = false;
		Host.Frames(1);
		Assert.True(Shows("reminder"));
	}

	[Fact]
	public void Render_queue_is_set_on_the_first_material_only() {
		Host.Ar(Marker("lufen"), Video());
		Material[] materials = { new Material(), new Material() };
		// Two fresh materials replace the TV's; after a frame the first must hold 3000 and the
		// second 2000.
		GameObject.Find("TV").renderer.materials = materials;
		Host.Frames(1);
		Assert.Equal((3000, 2000), (materials[0].renderQueue, materials[1].renderQueue));
	}
}
