/*
 * Reads text from and writes text to the clipboard as plain strings.
 */
namespace MelvoVan.Fico.Services.Clipboard
{
    public interface IClipboardService
    {
        string GetTextFromClipboard();

        void SendTextToClipboard(string text);
    }
}
