using System.IO.Compression;

/// <summary>
/// An update ".pack" is a zip archive of files laid out as under the update folder.
/// </summary>
public class FilePackUtils
{
    /// <summary>
    /// Writes every file of the pack under destDir, replacing files already there; an entry
    /// whose path leads outside destDir throws.
    /// </summary>
    public static void Unpack(string packFile, string destDir)
    {
        ZipFile.ExtractToDirectory(packFile, destDir, true);
    }
}
