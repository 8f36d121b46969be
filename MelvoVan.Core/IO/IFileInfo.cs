/*
 * Declares per-file operations: delete, and read or write the content as text or bytes.
 */
namespace MelvoVan.Core.IO
{
   public interface IFileInfo
    {
        void Delete();

        void WriteText(string text);

        void WriteBytes(byte[] bytes);

        string ReadText();

        byte[] ReadBytes();
    }
}
