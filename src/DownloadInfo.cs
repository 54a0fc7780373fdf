/// <summary>
/// What to download and whom to tell.
/// </summary>
public class DownloadInfo
{
    public ResourceFileKind Type;
    public string FileName;
    public int Priority;
    public FileHostInfo Host;
    public OnLoadFinish OnLoaded;
    public int Flag;
    public int Version;
}
