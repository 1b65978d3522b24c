// Stand-in for the AR tracker SDK's script, which can't be had: markers are real files (NAME.desc
// with NAME.png or NAME.jpg) and a download marker is really fetched, but the camera is a plain
// stand-in that tracks the registered marker whose image has the same bytes as the frame it sees.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using UnityEngine;

public class ARScriptWrapper : MonoBehaviour {
	// Host: the image file that the camera sees, or null.
	public string cameraFrame;
	// Host: the tracked marker's pose.
	public Vector3 markerPosition = Vector3.zero;
	public Quaternion markerRotation = Quaternion.identity;

	private readonly List<byte[]> markerImages = new List<byte[]>();

	// path is NAME with its folder; an asset marker's NAME is looked up under StreamingAssets.
	public int registerTrackable(MarkerType type, string path) {
		if (type == MarkerType.ASSET_MARKER) {
			path = Path.Combine(AppContext.BaseDirectory, "StreamingAssets", path);
		}
		string image = File.Exists(path + ".png") ? path + ".png" : path + ".jpg";
		if (!File.Exists(path + ".desc") || !File.Exists(image)) {
			return -1;
		}
		markerImages.Add(File.ReadAllBytes(image));
		return markerImages.Count - 1;
	}

	// The URL is a zip holding NAME.desc and its image; it is fetched within the frame.
	public void downloadMarker(string url, IDownloadListener listener) {
		string marker;
		try {
			using (HttpClient client = new HttpClient())
			using (Stream zip = new MemoryStream(client.GetByteArrayAsync(url).Result)) {
				string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
				ZipFile.ExtractToDirectory(zip, folder);
				string desc = Directory.GetFiles(folder, "*.desc", SearchOption.AllDirectories).First();
				marker = desc.Substring(0, desc.Length - ".desc".Length);
			}
		} catch (Exception e) {
			listener.downloadError(e.GetBaseException().Message);
			return;
		}
		listener.downloadComplete(marker);
	}

	public int getTrackedMarkerId() {
		if (cameraFrame == null) {
			return -1;
		}
		byte[] frame = File.ReadAllBytes(cameraFrame);
		return markerImages.FindIndex(image => image.SequenceEqual(frame));
	}

	public void transformModel(Transform t) {
		t.position = markerPosition;
		t.rotation = markerRotation;
	}
}
