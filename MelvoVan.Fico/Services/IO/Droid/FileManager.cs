/*
 * Provides Android file-system helpers. It resolves the app's personal documents folder, creates a
 * "packages" subfolder under it, checks whether a file exists and wraps existing paths in
 * FileInfo. It creates empty files only when the caller allows overwriting.
 */
using System;
using System.IO;
using Android.App;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MelvoVan.Core.Diagnostics;
using MelvoVan.Core.IO;
using MelvoVan.Fico.Services.IO;

namespace MelvoVan.Fico.Services.IO.Droid
{
    public class FileManager : IFileManager
    {
        public string GetPathToAppDocuments()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }

        public string GetPathToMaps()
        {
            // CreateDirectory does nothing when the folder already exists, so repeated calls
            // return the same full path.
            var mapsPath = Path.Combine(GetPathToAppDocuments(), "packages");
            var directory = Directory.CreateDirectory(mapsPath);
            return directory.FullName;
        }

        public bool CheckIfPathExists(string path)
        {
            try
            {
                // File.Exists reports only files, so a directory path yields false, and any
                // exception is also mapped to false.
                return File.Exists(path);
            }
            catch
            {
                return false;
            }
        }

        public IFileInfo GetFile(string path)
        {
            if (!CheckIfPathExists(path))
            {
                throw new FileNotFoundException($"File '{path ?? "<NULL>"}' does not exist.");
            }

            return new FileInfo(path);
        }

        public IFileInfo CreateFile(string path, bool overwriteExistingFile = false)
        {
            Trace.TraceInformation($"Creating file at path '{path ?? "<NULL>"}'...");
            if (!overwriteExistingFile)
            {
                // Callers must pass true here. File.Create truncates an existing file to empty,
                // and the stream is disposed at once.
                throw new NotSupportedException("File is always overwritten.");
            }

            File.Create(path).Dispose();
            return new FileInfo(path);
        }
    }
}
