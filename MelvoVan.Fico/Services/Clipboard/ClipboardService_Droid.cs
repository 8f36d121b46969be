/*
 * Reads and writes plain text on the Android system clipboard, looking up the clipboard manager
 * from the current activity's application context on every call.
 */
using System;
using Android.Content;

namespace MelvoVan.Fico.Services.Clipboard
{
    public class ClipboardService_Droid : IClipboardService
    {
        public string GetTextFromClipboard()
        {
            var clipboardManager = (ClipboardManager)Plugin.CurrentActivity.CrossCurrentActivity.Current.AppContext.GetSystemService(Context.ClipboardService);
            // Only the first item of the primary clip is read, and the null-conditional calls make
            // an empty clipboard return null instead of throwing.
            ClipData.Item item = clipboardManager.PrimaryClip?.GetItemAt(0);
            var itemText = item?.Text;
            return itemText;
        }

        public void SendTextToClipboard(string text)
        {
            var clipboardManager = (ClipboardManager)Plugin.CurrentActivity.CrossCurrentActivity.Current.AppContext.GetSystemService(Context.ClipboardService);
            ClipData clip = ClipData.NewPlainText("", text);
            clipboardManager.PrimaryClip = clip;
        }
    }
}
