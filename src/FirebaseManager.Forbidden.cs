using System.IO;

public partial class FirebaseManager
{
    /// <summary>
    /// The pathway is forbidden on this device when a file or folder is found at it.
    /// </summary>
    bool CheckIOSForbitdden(string pathway)
    {
        if (string.IsNullOrEmpty(pathway))
        {
            return false;
        }
        return File.Exists(pathway) || Directory.Exists(pathway);
    }

    bool CheckAndroidForbitdden(string pathway)
    {
        if (string.IsNullOrEmpty(pathway))
        {
            return false;
        }
        return File.Exists(pathway) || Directory.Exists(pathway);
    }
}
