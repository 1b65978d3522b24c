/// <summary>
/// Download listener.
/// </summary>
public interface IDownloadListener{
	
	// typically not called anymore
	void setDownloadProgress(float progress);
	
	// called when the download of the marker file is complete
	void downloadComplete(string filePath);
	
	// called when the download of the marker file failed
	void downloadError(string error);
}
