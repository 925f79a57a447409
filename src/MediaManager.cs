using System.IO;

/// <summary>
/// Accès aux médias (images, vidéos) rangés dans le dossier des médias
/// </summary>
public class MediaManager
{
    private static MediaManager mInstance;

    public string Folder { get; set; } = "";

    public static MediaManager GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = new MediaManager();
        }
        return mInstance;
    }

    public string GetFile(string pName)
    {
        return Path.Combine(Folder, pName);
    }

    public string GetVideo(string pName)
    {
        return GetFile(pName);
    }
}
