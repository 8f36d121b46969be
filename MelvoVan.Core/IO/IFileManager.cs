/*
 * Declares file-system access: known directory paths, a path check, and getting or creating an
 * IFileInfo; by default, creating does not overwrite an existing file.
 */
namespace MelvoVan.Core.IO
{
    public interface IFileManager
    {
        string GetPathToAppDocuments();

        string GetPathToMaps();

        bool CheckIfPathExists(string path);

        IFileInfo GetFile(string path);

        IFileInfo CreateFile(string path, bool overwriteExistingFile = false);
    }
}
