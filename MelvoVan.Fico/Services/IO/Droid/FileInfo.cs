/*
 * Wraps one fixed file path and runs each read, write or delete as a single whole-file call on
 * System.IO.File. Writes replace the whole content, and every call opens the file again.
 */
using System;
using System.IO;
using MelvoVan.Core.IO;

namespace MelvoVan.Fico.Services.IO.Droid
{
  public class FileInfo : IFileInfo
  {
    private readonly string _path;

    /// <summary>
    /// Rejects both null and the empty string, and throws ArgumentNullException for either.
    /// </summary>
    internal FileInfo(string path)
    {
      if (string.IsNullOrEmpty(path))
      {
        throw new ArgumentNullException("path", "Path to file must not be NULL.");
      }

      _path = path;
    }

    public void Delete()
    {
      File.Delete(_path);
    }

    public void WriteText(string text)
    {
      File.WriteAllText(_path, text);
    }

    public void WriteBytes(byte[] bytes)
    {
      File.WriteAllBytes(_path, bytes);
    }
    
    public string ReadText()
    {
      return File.ReadAllText(_path);
    }

    public byte[] ReadBytes()
    {
      return File.ReadAllBytes(_path);
    }
  }
}
