/*
 * Declares async message dialogs: a general alert with an optional DisplayIcon, plus shortcuts for
 * errors and warnings. DisplayError and DisplayWarning take the message before the title, the
 * reverse of DisplayAlert, and only DisplayWarning makes the title optional.
 */
using System.Threading.Tasks;

namespace MelvoVan.Core.UI.UserInteraction
{
    public enum DisplayIcon
    {
        None,
        Error,
        Warning
    }

    public interface IUserInteraction
    {
        Task DisplayAlert(string title, string message, string buttonLabel, DisplayIcon icon = DisplayIcon.None);

        Task DisplayError(string message, string title, string buttonLabel = "OK");

        Task DisplayWarning(string message, string title = "", string buttonLabel = "OK");
    }
}
